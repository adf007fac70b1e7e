/*
 * Manages the xk_bsdssqb_zyxlyjl rows of the user named by the id query-string value through an
 * editable DataGrid, with four fields per row that must all be filled. BindData queries the table
 * for that id and binds the result. Edit and Cancel only move EditItemIndex and rebind, while
 * Update and Delete go through LogicLayer.xk_bsdssqb_zyxlyjl before rebinding. Whether Update adds
 * or modifies depends on EditItemIndex when the command arrives, so it is read before being reset
 * to -1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using GmisData;


namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	///		dskyInfoBs2 的摘要说明。
	/// </summary>
	public class dskyInfoBs2 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request with the Action query-string value, before the first-load
			// check.
			PageCtrl.EnterCtrl(this,((ts.IsNull(Request.QueryString["Action"],""))).ToString());
			//判断是否第一次载入本页
			if (!this.IsPostBack ) {
				//初始化数据绑定
				BindData();   
			}
		}
		/// <summary>
		/// 引发 Init 事件。
		/// </summary>
		/// <param name="e">事件数据。</param>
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand +=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		//数据绑定
		private void BindData() 
		{
			//实例化数据集
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_bsdssqb_zyxlyjl where userid='" + ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''") +"'");
			//设置数据缓冲
			dgData.DataSource = ds.Tables[0].DefaultView;
			//绑定数据
			dgData.DataBind();
		}		
		#region "写入垮框操作代码,写入鼠标特效"
		//取消修改数据
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			// No save happens, so typed values are discarded and the rebind redraws the row from
			// the database.
			dgData.EditItemIndex =-1;			
			//重新绑定数据
			BindData();
		}
		//修改数据
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The clicked row's index becomes EditItemIndex, e.g. the first row gives 0, and the
			// rebind shows its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;			
			//重新绑定数据
			BindData();							
		}
		//数据的增补动作
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//初始化组件类
		 	LogicLayer.xk_bsdssqb_zyxlyjlDetails dt=new LogicLayer.xk_bsdssqb_zyxlyjlDetails();
			//声明控件变量
			TextBox txt1,txt2,txt3,txt4;
			//如果是重新编辑
			if (dgData.EditItemIndex >= 0)
			{
				//判断序列是否超出界限
				if (e.Item.ItemIndex < 0||e.Item.ItemIndex >= dgData.Items.Count)
					return;									
				//赋值控件变量
				txt1=(TextBox)e.Item.FindControl("txtqsny1");
				txt2=(TextBox)e.Item.FindControl("txtjzny1");
				txt3=(TextBox)e.Item.FindControl("txtgzbm1");
				// All four boxes must exist in the edit template: FindControl returns null for a
				// missing name, and reading Text from it below would throw.
				txt4=(TextBox)e.Item.FindControl("txtrz1");
				//返回数据主键
				dt.id=dgData.DataKeys[e.Item.ItemIndex].ToString();								
			}
			else //否则进行添加
			{ 
				//检查控件变量
				txt1= (TextBox)e.Item.FindControl("txtqsny"); 
				txt2= (TextBox)e.Item.FindControl("txtjzny");					
				txt3= (TextBox)e.Item.FindControl("txtgzbm");
				// On the add path the unsuffixed boxes are read and dt.id stays unset.
				txt4= (TextBox)e.Item.FindControl("txtrz");
				
			}
			//检验填写情况
			if(txt1.Text.Trim()=="")
			{						
				// Checks run in field order and stop at the first blank one. For example, with
				// start and end filled but department blank, only the department alert appears,
				// and nothing is saved.
				Response.Write("<script language=javascript>alert('请输入自何年月!');</script>");
			}
			else if(txt2.Text.Trim()=="")
			{						
				Response.Write("<script language=javascript>alert('请输入至何年月!');</script>");					
			}
			else if(txt3.Text.Trim()=="")
			{						
				Response.Write("<script language=javascript>alert('请输入工作部门!');</script>");					
			}
			else if(txt4.Text.Trim()=="")
			{						
				Response.Write("<script language=javascript>alert('请输入任职!');</script>");					
			}
			else
			{
				//初始化实体
				dt.userid= ts.IsNull(Request.QueryString["id"],"").ToString(); 
				// Values are stored untrimmed; trimming is used only for the blank checks above.
				dt.qsny=txt1.Text;
				dt.jzny=txt2.Text;
				dt.gzbm=txt3.Text;
				dt.rz=txt4.Text;
				//判断增加修改动作
				if(dgData.EditItemIndex >= 0)
					new LogicLayer.xk_bsdssqb_zyxlyjl().Update(dt);
				else
					new LogicLayer.xk_bsdssqb_zyxlyjl().Add(dt);
				// Reset only after a successful path through Add or Update, so a failed check
				// leaves the row open.
				dgData.EditItemIndex =-1;				
				//重新绑定数据
				BindData();
			}			
		}
		//删除数据
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			//返回所删除数据的主键
			string strid = dgData.DataKeys[e.Item.ItemIndex].ToString();                 
			//调用删除方法，删除记录			
			new LogicLayer.xk_bsdssqb_zyxlyjl().Delete(strid);								
			//重新绑定数据
			BindData();			
		}
		//鼠标特效
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{			
			//判断行数
			if(e.Item.ItemIndex >=0)
			{
				//定义鼠标经过时的效果
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				//定义鼠标移出时的效果
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Row numbers come from the item index, not from the data: the third row has ItemIndex
			// 2 and shows 3. Items without an lblXh label are skipped by the null check.
			Label lbXh = (Label)e.Item.FindControl("lblXh");
			int IndexNo = e.Item.ItemIndex + 1;
			if(lbXh!=null)
				lbXh.Text = IndexNo.ToString();
			//为删除单元格加一个确认对话框
			LinkButton lk = (LinkButton)e.Item.FindControl("LinkButton1");
			// Returning false from confirm cancels the delete postback.
			if(lk!=null)
				lk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#endregion

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves the page without saving.
			Response.Redirect("../../index.aspx");
		}        
	}
}
