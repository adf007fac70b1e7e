/*
 * Edits scores per student. The grid lists every xj student matching the selector and xh-range
 * filters, left-joined to xj_xszhcp, with seven editable text boxes per row. BindData binds it
 * using a page index and sort from Session, and ItemDataBound fills the boxes from the bound row
 * and adds key handling. cmdRefresh_Click reads the boxes back, computes zhdf, and replaces each
 * student's xj_xszhcp row inside one transaction. It then rebinds so the grid shows what is
 * stored. Both methods look up the same seven control IDs, so a renamed box must change in both.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using System.Data.SqlClient;

	/// <summary>
	///		StudentEvaluation 的摘要说明。
	/// </summary>
	public class StudentEvaluation : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtBxh;
		protected System.Web.UI.WebControls.TextBox txtExh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYxZy SearchYxZy1;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Rebinding on postback would refill the boxes from the database before
			// cmdRefresh_Click could read what was typed.
			if (!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		/// <summary>
		/// 绑定下拉框
		/// </summary>
		void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}
		#region 绑定表格
		/// <summary>
		/// 绑定数据
		/// </summary>
		void BindData()
		{
			DataView dataView;

			DataSet dataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			this.lblNum.Text = "(共:" + dataSet.Tables[0].DefaultView.Table.Rows.Count.ToString() + "人)";
			dataView = dataSet.Tables[0].DefaultView;
			// This reads the shared Session key "page", which the page-change handlers of the
			// other grids here also set.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["page"],"0").ToString());
			dataView.Sort = ts.IsNull(base.Session["xszhcpsort"],"").ToString();
			this.dgData.DataSource=dataView;
			// If binding throws, for example on a stored page index past the last page, the grid
			// moves to its last page and binds again.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		
		public string BuildSQL()
		{
		   	string SQL="select a.xh,a.xm,b.dyf1,b.dyf2,b.zyf1,b.zyf2,b.tyf,b.shhdf1,b.shhdf2,";
	   		SQL=SQL+"convert(numeric(5,2),zhdf) as zhdf from xj";
	   		// The left join keeps students with no xj_xszhcp row. Their score columns come back
	   		// NULL and appear as empty boxes.
	   		SQL=SQL+" a left join xj_xszhcp b on a.xh=b.xh where 1=1";
			if(this.SearchYxZy1.yxValue!="")
				SQL=SQL+" and a.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="")
				SQL=SQL+" and a.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";
			if(this.SearchNj1.njValue!="")
				SQL=SQL+" and a.nj='"+this.SearchNj1.njValue.Replace("'","''")+"'";
			// With both boxes filled, "between" matches xh from start to end inclusive, e.g.
			// '2001' to '2005'. With only the first filled, it is an exact match. An end value
			// alone is ignored.
			if(this.txtBxh.Text.Trim()!="")
			{
				if(this.txtExh.Text.Trim()!="")
					SQL=SQL+" and a.xh between '"+this.txtBxh.Text.Replace("'","''")+"' and '"+this.txtExh.Text.Replace("'","''")+"'";
				else
					SQL=SQL+" and a.xh='"+this.txtBxh.Text.Replace("'","''")+"'";
			}

			return SQL;
		}
		#endregion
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// All rows are saved on one connection and one transaction, so an error on any row
			// undoes the rows already written.
			SqlConnection myConnection = new SqlConnection(DbConfig.GetSetting());
			myConnection.Open();
			SqlTransaction myTrans = myConnection.BeginTransaction();

			try
			{
				TextBox txtdyf1;
				TextBox txtdyf2;
				TextBox zyf1;
				TextBox zyf2;
				TextBox tyf;
				TextBox shhdf1;
				TextBox shhdf2;
				double zhdf;
			
				// xh is taken from Cells[0].Text, so the first grid column must show the student's
				// xh as plain text.
				foreach (DataGridItem myDataGridItem in dgData.Items) 
				{
					txtdyf1=(TextBox)myDataGridItem.FindControl("txtdyf1");
					txtdyf2=(TextBox)myDataGridItem.FindControl("txtdyf2");
					zyf1=(TextBox)myDataGridItem.FindControl("zyf1");
					zyf2=(TextBox)myDataGridItem.FindControl("zyf2");
					tyf=(TextBox)myDataGridItem.FindControl("tyf");
					shhdf1=(TextBox)myDataGridItem.FindControl("shhdf1");
					shhdf2=(TextBox)myDataGridItem.FindControl("shhdf2");
					// A row is skipped if any of the seven boxes is missing or empty, and its
					// stored row stays unchanged.
					if(txtdyf1!=null && txtdyf2!=null && zyf1!=null && zyf2!=null && tyf!=null && shhdf1!=null && shhdf2!=null)
					{
						if(!(txtdyf1.Text.Trim()==""||txtdyf2.Text==""||zyf1.Text==""||zyf2.Text==""||tyf.Text==""||shhdf1.Text==""||shhdf2.Text==""))
						{
							// Worked example: every score 80 gives (80+80)*0.2 + 0.5*(80+80) +
							// 0.12*80 + 0.18*(80+80) = 32 + 80 + 9.6 + 28.8 = 150.4. A non-numeric
							// entry makes double.Parse throw, which rolls back the whole save.
							zhdf=(double.Parse(txtdyf1.Text)+double.Parse(txtdyf2.Text))*0.2+0.5*(double.Parse(zyf1.Text)+double.Parse(zyf2.Text))+0.12*double.Parse(tyf.Text)+0.18*(double.Parse(shhdf1.Text)+double.Parse(shhdf2.Text));
							// The delete and insert run in one batch, so each save replaces the
							// student's row. The insert has no column list, so the nine values
							// must follow the table's column order.
							SqlCommand saveCommand = new SqlCommand("delete from xj_xszhcp where xh=@xh "
								+"insert into xj_xszhcp select @xh,@dyf1,@dyf2,@zyf1,@zyf2,@tyf,@shhdf1,@shhdf2,@zhdf", myConnection, myTrans);
							saveCommand.CommandType = CommandType.Text;
							saveCommand.Parameters.Add(new SqlParameter("@xh", myDataGridItem.Cells[0].Text));
							saveCommand.Parameters.Add(new SqlParameter("@dyf1", txtdyf1.Text));
							saveCommand.Parameters.Add(new SqlParameter("@dyf2", txtdyf2.Text));
							saveCommand.Parameters.Add(new SqlParameter("@zyf1", zyf1.Text));
							saveCommand.Parameters.Add(new SqlParameter("@zyf2", zyf2.Text));
							saveCommand.Parameters.Add(new SqlParameter("@tyf", tyf.Text));
							saveCommand.Parameters.Add(new SqlParameter("@shhdf1", shhdf1.Text));
							saveCommand.Parameters.Add(new SqlParameter("@shhdf2", shhdf2.Text));
							// zhdf is passed as text, and BuildSQL later shows it converted to
							// numeric(5,2).
							saveCommand.Parameters.Add(new SqlParameter("@zhdf", zhdf.ToString()));
							saveCommand.ExecuteNonQuery();
						}
					}
				}
				// Commit is reached only after every filled row has saved without error.
				myTrans.Commit();			
				PageCtrl.ShowMessage(this, "保存成功!");
				
			}
			catch
			{	
				// The finally block still rebinds after a rollback, so the grid reloads stored
				// values and replaces the typed entries.
				myTrans.Rollback();
				PageCtrl.ShowMessage(this, "保存出错,请检查录入的数据!");
			}
			finally
			{
				// The connection is closed whether or not the save succeeded. The grid is then
				// rebound so the displayed scores and zhdf match the database.
				myConnection.Close();
				this.BindData();
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}


		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The same column clicked twice is sorted descending, and a third click returns to
			// ascending.
			if(ts.IsNull(base.Session["xszhcpsort"],"").ToString()==e.SortExpression)
				this.Session["xszhcpsort"]=e.SortExpression+" desc";
			else
				this.Session["xszhcpsort"]=e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows carry a DataRowView, so header, footer and pager items are skipped.
			if(e.Item.ItemType==ListItemType.AlternatingItem ||  e.Item.ItemType == ListItemType.Item)
			{
				TextBox txtdyf1;
				TextBox txtdyf2;
				TextBox zyf1;
				TextBox zyf2;
				TextBox tyf;
				TextBox shhdf1;
				TextBox shhdf2;

				txtdyf1=(TextBox)e.Item.FindControl("txtdyf1");
				txtdyf2=(TextBox)e.Item.FindControl("txtdyf2");
				zyf1=(TextBox)e.Item.FindControl("zyf1");
				zyf2=(TextBox)e.Item.FindControl("zyf2");
				tyf=(TextBox)e.Item.FindControl("tyf");
				shhdf1=(TextBox)e.Item.FindControl("shhdf1");
				shhdf2=(TextBox)e.Item.FindControl("shhdf2");

				if(txtdyf1!=null)				
				{
					// A NULL from the left join becomes an empty string, so the box stays blank
					// and the row is skipped on save until all seven boxes are filled.
					txtdyf1.Text=((DataRowView)e.Item.DataItem)["dyf1"].ToString();
					// On keydown, Enter's key code 13 is replaced by Tab's 9, and each keypress
					// calls the client function ItemNumKeyPress. Every score box below gets the
					// same pair.
					txtdyf1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					txtdyf1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(txtdyf2!=null)				
				{
					txtdyf2.Text=((DataRowView)e.Item.DataItem)["dyf2"].ToString();
					txtdyf2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					txtdyf2.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(zyf1!=null)
				{
					zyf1.Text=((DataRowView)e.Item.DataItem)["zyf1"].ToString();
					zyf1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					zyf1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(zyf2!=null)
				{
					zyf2.Text=((DataRowView)e.Item.DataItem)["zyf2"].ToString();
					zyf2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					zyf2.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(tyf!=null)
				{
					tyf.Text=((DataRowView)e.Item.DataItem)["tyf"].ToString();	
					tyf.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					tyf.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(shhdf1!=null)	
				{
					shhdf1.Text=((DataRowView)e.Item.DataItem)["shhdf1"].ToString();
					shhdf1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					shhdf1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(shhdf2!=null)	
				{
					shhdf2.Text=((DataRowView)e.Item.DataItem)["shhdf2"].ToString();
					shhdf2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");	
					shhdf2.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}
	}
}
