/*
 * Lists, edits, adds and deletes rows of jxs_bjxx for the college picked in a drop-down. The first
 * GET fills the drop-down from py_xs according to Session["GMIS_LoginUserYx"] and then binds the
 * grid. Every later grid command writes to the table and calls BindData again, which re-queries by
 * the selected value. The grid page index lives in Session["page"], so it survives these rebinds
 * and the refresh redirect.
 */
namespace Gmis.Publication
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class ClassInfoPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// Session["GMIS_LoginUserYx"] must be non-null, since ToString is called on it. temp is
		/// the xwhbh of the py_xs row whose xsbh equals that value, or "" when there is none. The
		/// three branches below then pick which py_xs rows fill the list.
		/// </summary>
		private void BindDrop()
		{
			string temp = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+Session["GMIS_LoginUserYx"].ToString()+"'"),"").ToString();
			if (Session["GMIS_LoginUserYx"].ToString()!="")
			{
				// When the value is not its own xwhbh, the list holds only the rows whose xsbh
				// matches it through LIKE, so a plain code lists just that one row.
				if (Session["GMIS_LoginUserYx"].ToString()!=temp)
				{
					CollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+Session["GMIS_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
					CollegeDropDown.DataTextField="xsmc";
					CollegeDropDown.DataValueField="xsbh";
					CollegeDropDown.DataBind();
				}
				else
				{
					// When a value equals its own xwhbh, every row that has that xwhbh is listed,
					// except xsbh '990'.
					CollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["GMIS_LoginUserYx"].ToString()+"' and xsbh<>'990')").Tables[0].DefaultView;
					CollegeDropDown.DataTextField="xsmc";
					CollegeDropDown.DataValueField="xsbh";
					CollegeDropDown.DataBind();
				}
			}
			else
			{
				// With an empty value every row except xsbh '990' is listed, ordered by xsbh.
				CollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="xsmc";
				CollegeDropDown.DataValueField="xsbh";
				CollegeDropDown.DataBind();
			}
		}
		private void BindData()
		{
			// The filter is the drop-down's selected value, so BindDrop has to run before the
			// first BindData.
			string strsql="select bjbh,bjmc,bz from jxs_bjxx where ssyx='"+SqlSafe(CollegeDropDown.SelectedValue)+"'";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0].DefaultView;
			this.lblNum.Text="共"+dv.Count.ToString()+"条";
			// The stored index is reused as it is. If it points past the last page, for example 3
			// when only two pages remain after a delete or a college change, DataBind throws and
			// the catch binds index 1 (PageCount-1) instead. Session["page"] is not updated there.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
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
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox bjbh_t;  //选出修改后文本框中的值
			TextBox bjmc_t;
			TextBox bz_t;
			Label bjbh;  //选出修改前DataListItem中的值



			// A non-negative EditItemIndex on a data row means an existing row is being edited (controls ending
			// in 1). Otherwise the add row is posted (controls without the suffix).
			if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)    
			{ 
				if (e.Item.ItemIndex< 0 || e.Item.ItemIndex >= dgData.Items.Count) 
				{return;}
				bjbh_t = (TextBox) e.Item.FindControl("txtbjbh1");
				bjmc_t=(TextBox) e.Item.FindControl("txtbjmc1");
				bz_t=(TextBox) e.Item.FindControl("txtbz1");
				bjbh= (Label) e.Item.FindControl("lblbjbh1");
			}
			else   //如果是新增
			{	
				bjbh_t = (TextBox) e.Item.FindControl("txtbjbh");
				bjmc_t=(TextBox) e.Item.FindControl("txtbjmc");
				bz_t=(TextBox) e.Item.FindControl("txtbz");
				bjbh= (Label) e.Item.FindControl("lblbjbh1");
				// The code is required only when adding; the edit path has no such check.
				if (bjbh_t.Text=="")
				{
					Response.Write("<script language=javascript>alert('班级编号不可为空!');</script>");
					return;
				}
			}
			// The name is required on both paths; on failure the alert is written and the grid
			// keeps its current mode.
			if (bjmc_t.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('班级名称不可为空!');</script>");
			}
			else
			{
				try
				{
					String strsql;
					if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)   //edit方式
					{
						// The WHERE clause uses the code from the label captured before editing,
						// so the code itself can be changed in the same update.
						strsql="update jxs_bjxx set bjbh='"+SqlSafe(bjbh_t.Text.Trim())+"'"+
							",bjmc='"+SqlSafe(bjmc_t.Text.Trim())+"',bz='"+SqlSafe(bz_t.Text.Trim())+"'"+
							" where bjbh='"+SqlSafe(bjbh.Text)+"'";

						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql);
					}
					else   //新增
					{
						// The duplicate check counts matching codes across the whole table, not
						// only within the selected college.
						if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from jxs_bjxx where bjbh='"+SqlSafe(bjbh_t.Text.Trim())+"'").ToString()!="0")
						{
							Response.Write("<script language=javascript>alert('班级编号已被其他院系使用,不可重复，请确定后输入!');</script>");
							return;
						}
						// The INSERT names no columns, so the values must follow the table's
						// column order: code, name, the selected college, note.
						strsql="INSERT INTO jxs_bjxx select '"+SqlSafe(bjbh_t.Text)+"','"+SqlSafe(bjmc_t.Text)+"','"+SqlSafe(CollegeDropDown.SelectedValue)+"','"+SqlSafe(bz_t.Text)+"'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql);
					}
				}
				catch (Exception er)
				{
					// On a database error the message is shown, and the method returns without
					// leaving edit mode or rebinding.
					Response.Write("<script language=javascript>alert('"+ts.StringToAlert(er.Message)+"');</script>");
					return;
				}
				dgData.EditItemIndex=-1;
				BindData();
			}

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Delete reads the code from the read-only label lblbjbh and leaves EditItemIndex as
			// it is.
			Label bjbh=(Label) e.Item.FindControl("lblbjbh");

			string sSql="DELETE jxs_bjxx WHERE bjbh='"+SqlSafe(bjbh.Text)+"'";
			#region ExecuteNonQuery
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sSql);
			#endregion
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have an ItemIndex of 0 or more, so header, footer and pager rows get
			// no hover colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");

			}

			LinkButton lb;
			// When the row holds LinkButton1, its click first asks for confirmation; returning
			// false from onclick stops the postback, so nothing is deleted.
			lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to this page's own path. The next request is then not a postback,
			// so Page_Load rebinds both the drop-down and the grid while Session["page"] is kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private static string SqlSafe(string value)
		{
			// Doubles each single quote so the value stays inside a quoted SQL literal: O'Neil
			// becomes O''Neil, and null is returned as null.
			return value==null ? null : value.Replace("'","''");
		}

	}
}
