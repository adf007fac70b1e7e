/*
 * Lists the exam periods stored in yytk_kq in a paged DataGrid, filters them by a prefix typed
 * into txtkqbhmc, and lets the user edit, insert and delete rows. Every handler changes grid state
 * (edit row, page index) and then calls BindData, which rebuilds the query from the search box and
 * rebinds. The current page index is kept in Session under "pagexwyykqwh", so it survives between
 * requests. The update handler inserts when no row is being edited and updates otherwise. It
 * validates every field before writing to the database.
 */
using System;
using System.Data;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.DegreeEnglish
{
	public class ExamPeriodPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtkqbhmc;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request; on postbacks each event handler calls BindData
			// itself after changing the grid state.
			if(!this.Page.IsPostBack)
			{
				BindData();
			}
		}

		//SQL字符串转义
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value stays inside the quoted SQL literal it is
			// spliced into, e.g. O'Neil becomes O''Neil; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		//绑定数据
		private void BindData()
		{
			// "where 1=1" lets the optional filter below be appended with " and" without checking
			// whether a condition already exists.
			string strsql = "select kqbh,kqmc,tknf,ksbkrq,jsbkrq,ksrq,kssj from yytk_kq where 1=1";
			
			if(txtkqbhmc.Text != "")
			{
				// Prefix match on either the code or the name: typing A1 yields kqbh like
				// 'A1'+'%', which matches A1, A10 and A1X.
				strsql += " and (kqbh like '" + SqlText(txtkqbhmc.Text) + "'+'%' or kqmc like '" + SqlText(txtkqbhmc.Text) + "'+'%')";
			}
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0].DefaultView;
			// The count covers every matching row, not just the rows on the visible page.
			lblNum.Text="信息共有：("+dv.Count+")条";
			// Restores the page index saved by dgData_PageIndexChanged, defaulting to 0 when the
			// session has none.
			dgData.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["pagexwyykqwh"],"0").ToString());
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the saved index is past the last page, for example after a
				// filter shrinks the results. Saved index 4 with only 3 pages rebinds at index 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Resetting to -1 makes the rebind draw every row in its normal template.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The rebind draws the clicked row with its edit template, whose controls carry the
			// "1"-suffixed IDs read in the update handler.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtkqbh =null;
			TextBox txtkqmc = null; 
			TextBox txttknf =null;
			TextBox txtksbkrq = null;
			TextBox txtjsbkrq = null;
			TextBox txtksrq = null;
			TextBox txtkssj = null;
			Label lbltxt = null;	
			// An edited row reads the "1"-suffixed controls, plus lbltxt, which holds the row's
			// key from before the edit. Any other item falls to the else branch and is treated as
			// a new row.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				//如果行索引无效，退出
				if(e.Item.ItemIndex <0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				txtkqbh=(TextBox)e.Item.FindControl("txtkqbh1");
				lbltxt=(Label)e.Item.FindControl("lbltxt");
				txtkqmc=(TextBox)e.Item.FindControl("txtkqmc1");
				txttknf=(TextBox)e.Item.FindControl("txttknf1");
				txtksbkrq=(TextBox) e.Item.FindControl("txtksbkrq1");
				txtjsbkrq=(TextBox) e.Item.FindControl("txtjsbkrq1");
				txtksrq=(TextBox) e.Item.FindControl("txtksrq1");
				txtkssj=(TextBox) e.Item.FindControl("txtkssj1");
			}
			else
			{
				txtkqbh=(TextBox)e.Item.FindControl("txtkqbh");
				txtkqmc=(TextBox)e.Item.FindControl("txtkqmc");
				txttknf=(TextBox) e.Item.FindControl("txttknf");
				txtksbkrq=(TextBox) e.Item.FindControl("txtksbkrq");
				txtjsbkrq=(TextBox) e.Item.FindControl("txtjsbkrq");
				txtksrq=(TextBox) e.Item.FindControl("txtksrq");
				txtkssj=(TextBox) e.Item.FindControl("txtkssj");
			}
		
			
			
			try
			{
				// Fields are checked in screen order; the first empty one shows its message and
				// stops the save, leaving the grid as it is.
				if(txtkqbh.Text == "")
				{
					PageCtrl.ShowMessage(this,"考期编号不能为空!");	
					return;
				}
				if(txtkqmc.Text == "")
				{
					PageCtrl.ShowMessage(this,"考期名称不能为空!");	
					return;
				}
				if(txttknf.Text == "")
				{
					PageCtrl.ShowMessage(this,"考期年份不能为空!");	
					return;
				}
				if(txtksbkrq.Text == "")
				{
					PageCtrl.ShowMessage(this,"开始报考日期不能为空!");	
					return;
				}
				if(txtjsbkrq.Text == "")
				{
					PageCtrl.ShowMessage(this,"结束报考日期不能为空!");	
					return;
				}
				if(txtksrq.Text == "")
				{
					PageCtrl.ShowMessage(this,"考试日期不能为空!");	
					return;
				}				
				if(txtkssj.Text == "")
				{
					PageCtrl.ShowMessage(this,"考试时间不能为空!");	
					return;
				}
			
				// DateTime.Parse throws on text that is not a date, and the catch below shows that
				// message. Equal start and end dates pass.
				if(DateTime.Parse(txtjsbkrq.Text.Trim()) < DateTime.Parse(txtksbkrq.Text.Trim()))
				{
					PageCtrl.ShowMessage(this,"结束报名时间小于开始报名时间!");	
					return;
				}
				string strsql="";

				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{

                    // The WHERE clause uses the key from before the edit (lbltxt), so the kqbh
                    // value itself can be changed.
                    strsql = "update yytk_kq set kqbh='" +  SqlText(txtkqbh.Text.Trim())  + "',kqmc='" +  SqlText(txtkqmc.Text.Trim())  + "',tknf='" +  SqlText(txttknf.Text.Trim())  + "'," +
						"ksbkrq='" +  SqlText(txtksbkrq.Text.Trim())  + "',jsbkrq='" +  SqlText(txtjsbkrq.Text.Trim())  + "',ksrq='" +  SqlText(txtksrq.Text.Trim())  + "'," +
						"kssj='" +  SqlText(txtkssj.Text.Trim())  + "' where kqbh='" + SqlText(lbltxt.Text) + "'";

					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, strsql);
					BindData();
				}
				else
				{
					// Rejects a new row whose kqbh already exists before inserting.
					object objrow=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from yytk_kq where kqbh='" +  SqlText(txtkqbh.Text)  + "'");
					int row= int.Parse(objrow.ToString());
					if(row > 0)
					{
						PageCtrl.ShowMessage(this,"考期编号重复!");	
						return;
					}
					// The insert is positional, so it depends on yytk_kq's column order: the two
					// nulls fill the fourth and fifth columns, between tknf and ksbkrq.
					strsql="Insert into yytk_kq  select '" + SqlText(txtkqbh.Text.Trim()) +"','" +  SqlText(txtkqmc.Text.Trim())  + "'," +
						"'" +  SqlText(txttknf.Text.Trim())  + "',null,null,'" +  SqlText(txtksbkrq.Text.Trim())  + "'," +
						"'" +  SqlText(txtjsbkrq.Text.Trim())  + "','" +  SqlText(txtksrq.Text.Trim())  + "'," +
						"'" +  SqlText(txtkssj.Text.Trim())  + "'";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, strsql);	
					BindData();
				}
				
			}
			catch(Exception ex)
			{
				//提示出错信息
				PageCtrl.ShowMessage(this,ex.Message);	
				// Returning here keeps the edit row open so the user can correct the input.
				return;
			}
			// Reached only after a successful write; it leaves edit mode and rebinds.
			dgData.EditItemIndex=-1;
			BindData();

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblkqbh=(Label)e.Item.FindControl("lblkqbh");
			string strsql="";
			// Deletes by the key shown in the row's lblkqbh label.
			strsql="delete yytk_kq where kqbh='"+SqlText(lblkqbh.Text)+ "'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql);
			BindData();

		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");//鼠标移过峊DataGrid改变颜色
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");//鼠标移过峊DataGrid重新返回	
			}

			// Items without LinkButton1, such as the header, get null here and are skipped. Delete
			// buttons get a browser confirmation that cancels the postback when declined.
			LinkButton lbtn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lbtn!=null)
				lbtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saves the new page index for BindData to read back.
			Session["pagexwyykqwh"]=e.NewPageIndex;
			BindData();
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Designer 支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

		}
		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page as a fresh request, so Page_Load binds again as it does on first
			// load.
			Response.Write("<script>location.href='"+this.Request.CurrentExecutionFilePath+"'</script>");
			
		}

		//查询
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds using the current text of txtkqbhmc as the filter.
			BindData();
		}


	}
}
