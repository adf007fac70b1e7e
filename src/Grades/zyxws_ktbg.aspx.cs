/*
 * Lists students whose xsfl starts with '2' and who appear in xw_lwktbgsqb, together with their
 * ktrq from py_ktbg and a status column derived from it. Nothing is queried on first load; only
 * the query button binds the grid, and later paging and edits rebind through BindData. btnkt_Click
 * inserts a py_ktbg row for each checked row, using ids gathered by GetChkID, all in one
 * transaction. The edit and delete handlers act on a single row each. Every handler reads the
 * student number from the fourth grid cell, so all of them depend on the grid's column order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Grades
{
	/// <summary>
	/// zyxws_ktbg 的摘要说明。
	/// </summary>
	public class zyxws_ktbg : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SearchYxZy1 SearchYxZy1;
		protected System.Web.UI.WebControls.LinkButton btnkt;
		protected Gmis.SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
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
			this.btnkt.Click += new System.EventHandler(this.btnkt_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(false);
			this.SearchNj1.BindDrop(false);
		}
		
		/// <summary>
		/// 绑定数据到列表中
		/// </summary>
		private void BindData()
		{
			DataView objds;
			objds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+objds.Table.Rows.Count.ToString()+"人)";
			// This session value is the grid's zero-based index, stored directly from the grid's
			// PageIndexChanged event.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=objds;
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

		public string BuildSQL()
		{
			string strSql;
			// sfkt holds one fixed text when ktrq is empty or NULL, which includes students with
			// no py_ktbg row because of the left join, and a second text otherwise.
			// dgData_ItemDataBound compares against that second text.
			strSql="select a.xh,a.xm,b.xsmc,c.zymc zymc,d.ktrq, case when (d.ktrq ='' or d.ktrq is null) then '未开题' else '己开题' end sfkt from";
			strSql+=" xj a left join py_xs b on a.yxsh=xsbh left join v_zy c";
			// v_zy is matched on the first character of xsfl followed by zydm, so xsfl '21' with
			// zydm '0801' looks up id '20801'.
			strSql+=" on left(a.xsfl,1) +a.zydm=c.id left join py_ktbg d on a.xh=d.xh where 1=1 and left(a.xsfl,1)='2'";
			if(this.SearchYxZy1.yxValue!="")
				strSql+=" and a.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''") + "'";
			if(this.SearchYxZy1.zyValue!="")
				strSql+=" and a.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''") + "'";
			if(SearchNj1.njValue!="")
				strSql+=" and a.nj='"+SearchNj1.njValue.Replace("'","''") + "'";
			if(txtxh.Text.Trim()!="")
				strSql+=" and a.xh='"+txtxh.Text.Replace("'","''") + "'";
			strSql+=" and a.xh in(select xh from xw_lwktbgsqb)";
			strSql+=" order by a.xh";
			return strSql;
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}
			// The confirm runs in the browser, and answering no cancels the postback before it
			// reaches dgData_DeleteCommand.
			LinkButton del=(LinkButton)e.Item.FindControl("LinkButton1");
			if(del!=null)
			{
				del.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strxh;
			// Every py_ktbg row whose xh equals this fourth-cell text is removed, and then the
			// list is queried again.
			strxh = e.Item.Cells[3].Text;

			// 删除数据库中相应的信息
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh='" + strxh.Replace("'","''") + "'");
			// 重新绑定数据
			BindData();
		}
		/// <summary>
		/// Joins the fourth-cell text of each checked row with commas, so checked rows 'A' and 'B'
		/// give "A,B", and no checked row gives an empty string. Only rows of the page currently
		/// shown are in dgData.Items. Every row must contain a chkSel checkbox, because a missing
		/// one leaves the cast null and reading Checked throws.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string result;
			result="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem ditem=dgData.Items[i];
				CheckBox chkSel=(CheckBox)ditem.FindControl("chkSel");
				if(chkSel.Checked)
				{
					result=result+ditem.Cells[3].Text+",";
				}
			}
		
			if(result!="")
				result=result.Substring(0,result.Length-1);
			return result;
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				CheckBox cb = (CheckBox)e.Item.FindControl("chkSel");
				if(cb!=null)
				{
					for (int i=0; i<=dgData.Items.Count; i++)
					{
							// A row whose status cell shows the text BuildSQL writes for a
							// non-empty ktrq gets a disabled checkbox, so it cannot be selected
							// for insertion.
							if(e.Item.Cells[5].Text=="己开题")
							{
								cb.Enabled=false;
							}
							else
							{
								cb.Enabled=true;
							}
					}
				}
			}
		}

		private void btnkt_Click(object sender, System.EventArgs e)
		{
			string strReceiveID="";
			strReceiveID=this.GetChkID();			
			string[] ReceiveArray=strReceiveID.Split(',');
			SqlConnection objConn=new SqlConnection(DbConfig.GetSetting());
			objConn.Open();
			SqlTransaction trans=objConn.BeginTransaction();
			if(strReceiveID=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				objConn.Close();
			}
			else
			{
				try
				{
					// Each selected student gets one py_ktbg row dated today as yyyy-MM-dd. The
					// VALUES list names no columns, so it must match the table's columns in order.
					// All inserts share one transaction, so a failure on any row rolls back every
					// earlier insert and shows the error text.
					for(int i=0;i<ReceiveArray.Length;i++)
						{
							SqlData.ExecuteNonQuery(trans,CommandType.Text,"insert into py_ktbg values('"+ReceiveArray[i].Replace("'","''")+"','"+System.DateTime.Now.ToString("yyyy-MM-dd")+"')");							
						}
					trans.Commit();
					BindData();
				}
				catch(Exception e0)
				{
					trans.Rollback();
					Response.Write("<script language=javascript>alert('发生错误,"+ts.StringToAlert(e0.Message)+"');</script>");
				}			
				finally
				{
					objConn.Close();
				}

			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox strxh;
			strxh=new TextBox();
			// The date box exists only in the row being edited, and if it is absent nothing
			// happens.
			strxh=((TextBox)e.Item.FindControl("txtktrq"));
			if(strxh!=null)
				if(strxh.Text.Trim()=="")
					PageCtrl.ShowMessage(this,"开题日期不可以为空!");
				else
				{
					try
					{
                        // Parsing only validates the input: the parsed value is discarded and the
                        // trimmed text is stored as typed, so '2005-1-5' passes and is saved as
                        // '2005-1-5'. Text that contains either of the two characters checked
                        // below, after its first position, is also rejected even when it parses.
                        DateTime.Parse(strxh.Text.Trim()).ToString("yyyy-MM-dd");
                        if(strxh.Text.IndexOf("年")>0)
                            throw new Exception();
                        if(strxh.Text.IndexOf("日")>0)
                            throw new Exception();
                    }
					catch
					{
						Response.Write("<script>alert('请输入正确的日期格式,如(2005-01-01)');</script>");
						return;	
					}
					// The success alert is written only after the update and the rebind have both
					// finished without throwing.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update py_ktbg set ktrq='"+strxh.Text.Trim().Replace("'","''")+"' where xh='"+e.Item.Cells[3].Text.Replace("'","''")+"'");
					BindData();
					Response.Write("<script>alert('修改成功!');</script>");
				}

	

		}
	}
}
