/*
 * Keeps py_dsjfbz in step with xk_yjxk and lets the user edit three decimal amounts (jfbz, jfbzw,
 * qjjfbz) for each row. On first load it adds a zero row for every missing (code, pylb '2' or '9')
 * pair and deletes rows whose code is gone. It then binds the discipline filter and the grid.
 * Saving reads every grid row and writes all rows in one transaction, so a single bad value rolls
 * back the whole save.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.Enrollment
{
	public class SupervisorFundingSettings : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList DisciplineDropDown;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The sync and the first bind run only on the first request; postback handlers rebind
			// the grid themselves.
			if(!this.Page.IsPostBack)
			{
				// Errors from either statement are swallowed, so the page still binds whatever
				// rows already exist.
				try
				{
					StringBuilder sb=new StringBuilder();
                    sb.Append(" insert into py_dsjfbz(yjxkdm,pylb,jfbz,jfbzw,qjjfbz) ");
                    // Only codes whose first four characters match the first four of some
                    // py_zy.jwzydm are added, each with all three amounts set to 0. For example, a
                    // code that already has a pylb '2' row gets just one new row, with pylb '9'.
                    sb.Append(" select xkdm,'2',0,0,0 from xk_yjxk where xkdm not in (select yjxkdm from py_dsjfbz where pylb='2') and left(xkdm,4) in(select left(jwzydm,4) from py_zy) ");
                    sb.Append(" union ");
                    sb.Append(" select xkdm,'9',0,0,0 from xk_yjxk  where xkdm not in (select yjxkdm from py_dsjfbz where pylb='9') and left(xkdm,4) in(select left(jwzydm,4) from py_zy) ");
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text ,sb.ToString() );
					// Empties the builder so it can be reused for the delete.
					sb.Remove(0,sb.Length);
                    // Runs after the insert, and the insert only adds codes taken from xk_yjxk, so
                    // it removes only rows for codes no longer in xk_yjxk.
                    sb.Append("delete py_dsjfbz where yjxkdm not in (select xkdm from xk_yjxk)");
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text ,sb.ToString() );
				}
				catch
				{}
                
                
				// The dropdown must be bound first, because BuildSQL reads its SelectedValue.
				this.BindDrop();
				this.BindData();
			}
		}

		private void BindDrop()
		{
			string sql = " select * from xk_yjxk order by xkdm ";
			this.DisciplineDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			this.DisciplineDropDown.DataTextField = "xkmc";
			this.DisciplineDropDown.DataValueField = "xkdm";
			this.DisciplineDropDown.DataBind();
			// The item is inserted after DataBind so binding doesn't discard it. Its empty value
			// tells BuildSQL to apply no filter, and as item 0 it is the default selection.
			this.DisciplineDropDown.Items.Insert(0,new ListItem("所有一级学科",""));
		}
		private void BindData()
		{
			

			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";

			this.dgData.DataSource=dv;
			this.dgData.DataBind();
		}
		public string BuildSQL()
		{
			StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" select * from py_dsjfbz ");
            // An empty value lists every row. Otherwise quotes are doubled before the code is
            // embedded.
            if (DisciplineDropDown.SelectedValue != "")
                sbSql.Append(" where yjxkdm='" + DisciplineDropDown.SelectedValue.Replace("'", "''") + "'");
            // Sorting by code, then pylb, keeps both rows of a discipline next to each other.
            sbSql.Append(" order by yjxkdm,pylb");
			return sbSql.ToString();
		}
		#region Web 窗体设计器生成的代码

		protected override void OnInit(System.EventArgs e)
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
            this.DisciplineDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyjxk_SelectedIndexChanged);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex >= 0) 
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			} 
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			
			// One connection and one transaction cover every row's update.
			SqlConnection DbCon = new SqlConnection(DbConfig.GetSetting());
			DbCon.Open();
			SqlTransaction localTran = DbCon.BeginTransaction();
			string strSql="";
			try
			{
				for(int i=0;i<this.dgData.Items.Count;i++)
				{
					// Cells 0 and 1 hold the row key as plain text, and the three amounts come
					// from textboxes found by ID.
					string yjxkdm=dgData.Items[i].Cells[0].Text;
					string pylb=dgData.Items[i].Cells[1].Text;
					TextBox jfbz = (TextBox)dgData.Items[i].FindControl("jfbz");
					TextBox jfbzw = (TextBox)dgData.Items[i].FindControl("jfbzw");
					TextBox qjjfbz= (TextBox)dgData.Items[i].FindControl("qjjfbz");
					
					// Colours are reset first, so a box marked red by an earlier failed save
					// clears once its value parses.
					jfbz.BackColor = Color.White;
					jfbzw.BackColor = Color.White;
					qjjfbz.BackColor = Color.White;   
			
					decimal jfbz1;
					decimal jfbzw1;
					decimal qjjfbz1;
                    try
                    {
                        // Empty or non-numeric text makes decimal.Parse throw. The box is then
                        // marked red and a message is built from CommonData.GetYjxk plus "硕士" when
                        // pylb is "2", else "博士". For example, if row 3's jfbzw is "abc", the loop
                        // stops there, rows 1–2 are rolled back, and later rows go unchecked.
                        jfbz1 = decimal.Parse(jfbz.Text);
                    }
                    catch
                    {
                        jfbz.BackColor = Color.Red;
						throw new Exception(CommonData.GetYjxk(yjxkdm) + (pylb == "2"? "硕士": "博士") + "计划内经费标准输入数值不合法!");
                    }
                    try
                    {
                        jfbzw1 = decimal.Parse(jfbzw.Text);
                    }
                    catch
                    {
                        jfbzw.BackColor = Color.Red;
						throw new Exception(CommonData.GetYjxk(yjxkdm) + (pylb == "2"? "硕士": "博士") + "计划外经费标准输入数值不合法!");
                    }
                    try
                    {
                        qjjfbz1 = decimal.Parse(qjjfbz.Text);
                    }
                    catch
                    {
                        qjjfbz.BackColor = Color.Red;
						throw new Exception(CommonData.GetYjxk(yjxkdm) + (pylb == "2"? "硕士": "博士") + "强军计划经费标准输入数值不合法!");
                    }
					// Amounts go in through decimal.ToString. The key values have their quotes
					// doubled.
					strSql = "update py_dsjfbz set jfbz=" + jfbz1.ToString() + ",jfbzw=" + jfbzw1.ToString() + ",qjjfbz=" + qjjfbz1.ToString() + 
						" where yjxkdm='" + yjxkdm.Replace("'", "''") + "' and pylb='" + pylb.Replace("'", "''") + "'";
					SqlData.ExecuteNonQuery(localTran,CommandType.Text ,strSql);
				}
				// Reached only after every row parsed and updated.
				localTran.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				// Rebinding shows the values as stored.
				BindData();
			}
			catch(Exception err)
			{
				// Any exception, including the validation ones above, undoes all row updates and
				// shows err.Message after a fixed prefix.
				localTran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{
				// Closes the connection on both success and failure.
				DbCon.Close();
			}
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// The client script turns Enter (13) into Tab (9). Items without these boxes, such as
			// the header, return null and are skipped.
			TextBox tb = (TextBox)e.Item.FindControl("jfbz");
			if(tb != null)
				tb.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");  

			tb = (TextBox)e.Item.FindControl("jfbzw");
			if(tb != null)
				tb.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");  
			
			tb = (TextBox)e.Item.FindControl("qjjfbz");
			if(tb != null)
				tb.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");  
		}

		private void drpyjxk_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}


	}
}
