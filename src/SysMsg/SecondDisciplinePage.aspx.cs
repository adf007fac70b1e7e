/*
 * Maintains the xk_xwzydm table of codes: a dropdown of xk_yjxk codes filters the grid, and grid
 * commands edit, add and delete rows. Page_Load binds the dropdown before the grid because
 * BindData reads its selection. UpdateCommand serves both saving an edited row and adding a new
 * one, choosing by whether a data row is in edit mode. It derives the MLDM and YJXKDM values from
 * the leading characters of the entered code. The grid page is kept in Session["page"], written by
 * PageIndexChanged and read by every BindData call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using GmisData;
using Belbedor.Common;

namespace Gmis.SysMsg
{
	public class SecondDisciplinePage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList DisciplineList;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Each item shows the code followed by its name, while its value is the bare code.
			DisciplineList.DataSource  = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xkdm,xkdm+' '+xkmc xkmc from xk_yjxk order by xkdm");
			DisciplineList.DataTextField = "xkmc";
			DisciplineList.DataValueField = "xkdm";
			DisciplineList.DataBind();
		}

		private void BindData()
		{
			string strSql="select JWZYDM,JWZYMC,BZ,xkjsxz from xk_xwzydm where 1=1";
			// A DropDownList with items always has one selected, so once bound the grid is
			// filtered on the first four characters of JWZYDM, e.g. code 081201 matches selection
			// 0812.
			if(DisciplineList.SelectedValue !="")
				strSql=strSql+" and left(jwzydm,4)=@yjxkdm";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@yjxkdm",DisciplineList.SelectedValue)).Tables[0].DefaultView;
			// The count matches the yjxkdm column, not the code prefix the grid query uses.
			lblNum.Text="信息共有："+"("+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xk_xwzydm where yjxkdm=@yjxkdm",new SqlParameter("@yjxkdm",DisciplineList.SelectedValue))+")"+"条";
			
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
			// If the stored page no longer exists, as after filtering to fewer rows, DataBind
			// throws and the catch binds the last page instead.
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
			// Rebinding after setting EditItemIndex renders this row with its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drp1=(DropDownList)e.Item.FindControl("droMLDM1");
			Label lbl=(Label)e.Item.FindControl("lblMLDM");
			if(drp1!=null&&lbl!=null)
			{
				for(int i=0;i<drp1.Items.Count;i++)
					if(lbl.Text.Trim()==drp1.Items[i].Value.Trim())
						drp1.Items[i].Selected=true;
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txt;
			TextBox txt1;
			TextBox txt2;
			TextBox txt3;
			TextBox txt4;
			// In edit mode the controls come from the row's edit template, where txtdm11 holds the
			// code the row had before editing. Otherwise the add controls txtdm, txtmc, txtbz and
			// txtxkjsxz are read from the command's item, and txt1 is the same box as txt.
			if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex > dgData.Items.Count - 1)
					return;
				txt=(TextBox)e.Item.FindControl("txtdm1");
				txt1=(TextBox)e.Item.FindControl("txtdm11");
				txt2=(TextBox)e.Item.FindControl("txtmc1");
				txt3=(TextBox)e.Item.FindControl("txtbz1");
				txt4=(TextBox)e.Item.FindControl("txtxkjsxz1");
			}
			else
			{
				txt=(TextBox)e.Item.FindControl("txtdm");
				txt1=(TextBox)e.Item.FindControl("txtdm");
				txt2=(TextBox)e.Item.FindControl("txtmc");
                txt3=(TextBox)e.Item.FindControl("txtbz");
				txt4=(TextBox)e.Item.FindControl("txtxkjsxz");

			}
			if (txt.Text == "")
				PageCtrl.ShowMessage(this,"二级学科代码不可为空!");
			else if (txt2.Text == "")
				PageCtrl.ShowMessage(this,"二级学科名称不可为空!");
			else
			{
				try
				{
					
					// Both lookups run before either check. The first four characters must be an
					// xk_yjxk code and the first two an xk_ml code, e.g. 081201 needs 0812 and 08.
					// A code shorter than four characters makes Substring throw, and the catch
					// shows that message.
					int num=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT XKDM FROM xk_yjxk WHERE XKDM=@xkdm",new SqlParameter("@xkdm",txt.Text.Substring(0,4))).Tables[0].Rows.Count;
					int num2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT MLDM FROM xk_ml WHERE MLDM=@mldm",new SqlParameter("@mldm",txt.Text.Substring(0,2))).Tables[0].Rows.Count;
					string strDM="";
					string strML="";
					// The xk_ml check comes first, so a code failing both lookups reports only
					// that message.
					if(num2>0)
						strML=txt.Text.Substring(0,2);
					else
					{	PageCtrl.ShowMessage(this,"找不到相对应的门类代码,请确定后输入!");
						return;
					}

					if(num>0)
						strDM=txt.Text.Substring(0,4);
					else
					{
						PageCtrl.ShowMessage(this,"找不到相对应的一类学科代码,请确定后输入!");
						return;
					}
					string strSQL;
					DataTable dt;
					string sqlstring;
					if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
					{//保存修改
						// The WHERE clause uses the pre-edit code, so the code itself can be
						// changed; YJXKDM and MLDM are recomputed from the new code's prefixes.
						strSQL="update xk_xwzydm set JWZYDM=@jwzydm,JWZYMC=@jwzymc,YJXKDM=@yjxkdm,MLDM=@mldm,BZ=@bz,XKJSXZ=@xkjsxz where JWZYDM=@olddm";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL,
							new SqlParameter("@jwzydm",txt.Text),new SqlParameter("@jwzymc",txt2.Text),new SqlParameter("@yjxkdm",strDM),
							new SqlParameter("@mldm",strML),new SqlParameter("@bz",txt3.Text),new SqlParameter("@xkjsxz",txt4.Text),new SqlParameter("@olddm",txt1.Text));
					}
					else
					{//添加
						// Adding refuses a code already present in xk_xwzydm.
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT JWZYDM FROM xk_xwzydm Where JWZYDM=@jwzydm",new SqlParameter("@jwzydm",txt.Text)).Tables[0];
						if (dt.Rows.Count > 0)
						{
							PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
							return;
						}
						sqlstring="Insert xk_xwzydm(JWZYDM,JWZYMC,YJXKDM,MLDM,BZ,XKJSXZ) Values (@jwzydm,@jwzymc,@yjxkdm,@mldm,@bz,@xkjsxz)";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstring,
							new SqlParameter("@jwzydm",txt.Text),new SqlParameter("@jwzymc",txt2.Text),new SqlParameter("@yjxkdm",strDM),
							new SqlParameter("@mldm",strML),new SqlParameter("@bz",txt3.Text),new SqlParameter("@xkjsxz",txt4.Text));
					}

				}
				catch(Exception ex)
				{
					// Any failure returns without resetting EditItemIndex or rebinding.
					PageCtrl.ShowMessage(this,ex.Message);
					return;

				}

				// Only a successful save leaves edit mode and reloads the grid.
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lbl=(Label)e.Item.FindControl("lbldm");
			string strSQL="delete xk_xwzydm where JWZYDM=@jwzydm";
			// The key is the text of the row's lbldm label.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL,new SqlParameter("@jwzydm",lbl.Text));
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// set the Grid item color on
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			// add a Delete message box
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			// Returning false from confirm stops the link's postback, so no command is sent when
			// the user declines.
			if(lb != null)
				lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Storing the index keeps later rebinds after edits, deletes and filtering on this
			// page.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		
			// A fresh request resets the filter and edit row, but the grid page still comes from
			// Session["page"].
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Applies the current dropdown selection as the filter; the stored page index is kept,
			// falling back to the last page if it no longer exists.
			BindData();
		}
		
	}
}
