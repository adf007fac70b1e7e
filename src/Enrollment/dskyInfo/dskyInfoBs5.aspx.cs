/*
 * Lists, adds, edits and deletes the xk_bsdssqb_dblw rows for the id in the query string through
 * an editable DataGrid. EditItemIndex steers the grid: -1 means no row is open, so Update adds a
 * row, and 0 or more saves changes to the open row. BindData selects the columns shown and derives
 * cgmc1 in SQL from the cgmc code: '0' gives 论文, '1' gives 专著, '2' gives 获奖项目, and any other value
 * gives NULL. Update saves the three values as entered, with no blank checks.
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
	///		dskyInfoBs5 的摘要说明。
	/// </summary>
	public class dskyInfoBs5 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request with the Action query-string value; the grid itself is bound
			// only on the first request.
			PageCtrl.EnterCtrl(this,((ts.IsNull(Request.QueryString["Action"],""))).ToString());
			//判断是否第一次载入本页
			if (!this.IsPostBack ) {
				//初始化数据绑定
				BindData();   
			}
		}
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

		/// <summary>
		/// 数据绑定
		/// </summary>
		private void BindData() 
		{
			//实例化数据集
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,userid,cgbz,pm,cgmc,case cgmc when '0' then '论文' when '1' then '专著' when '2' then '获奖项目' end cgmc1 from xk_bsdssqb_dblw where userid='" + ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''") +"'");
			//设置数据缓冲
			dgData.DataSource = ds.Tables[0].DefaultView;
			//绑定数据
			dgData.DataBind();
		}		
		#region "用于DataGrid控件的编辑操作"
		//取消修改数据
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			// No save happens; the rebind with -1 redraws every row in read mode.
			dgData.EditItemIndex =-1;			
			//重新绑定数据
			BindData();
		}
		//修改数据
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The clicked row's index becomes EditItemIndex, so the rebind shows that row's edit
			// template.
			dgData.EditItemIndex=e.Item.ItemIndex;			
			//重新绑定数据
			BindData();							
		}
		//数据的增补动作
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//初始化组件类
		 	LogicLayer.xk_bsdssqb_dblwDetails dt=new LogicLayer.xk_bsdssqb_dblwDetails();
			//声明控件变量
			TextBox txt1,txt2,txt3;
			//如果是重新编辑
			if (dgData.EditItemIndex >= 0)
			{
				//判断序列是否超出界限
				if (e.Item.ItemIndex < 0||e.Item.ItemIndex >= dgData.Items.Count)
					return;									
				//赋值控件变量
				txt3=(TextBox)e.Item.FindControl("drcgmc1");
				// The text in drcgmc1 is saved as the cgmc code that BindData turns into the cgmc1
				// label; entering 1 shows 专著 after the rebind.
				txt1=(TextBox)e.Item.FindControl("txtcgbz1");
				txt2=(TextBox)e.Item.FindControl("txtpm1");
				//返回数据主键
				dt.id=dgData.DataKeys[e.Item.ItemIndex].ToString();								
			}
			else //否则进行添加
			{ 
				//检查控件变量
				txt3= (TextBox)e.Item.FindControl("drcgmc"); 
				txt1= (TextBox)e.Item.FindControl("txtcgbz");					
				// On the add path the unsuffixed controls are read and dt.id stays unset.
				txt2= (TextBox)e.Item.FindControl("txtpm");
				
			}
			//初始化实体
			dt.userid= ts.IsNull(Request.QueryString["id"],"").ToString(); 
			// Values are copied untrimmed, and an empty box is saved as an empty string.
			dt.cgmc=txt3.Text;
			dt.cgbz=txt1.Text;
			dt.pm=txt2.Text;
			//判断增加修改动作
			if(dgData.EditItemIndex >= 0)
				new LogicLayer.xk_bsdssqb_dblw().Update(dt);
			else
				new LogicLayer.xk_bsdssqb_dblw().Add(dt);
			// Closes edit mode after Add or Update and reloads, so the grid shows the stored rows.
			dgData.EditItemIndex =-1;				
			//重新绑定数据
			BindData();
		}
		//删除数据
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			//返回所删除数据的主键
			string strid = dgData.DataKeys[e.Item.ItemIndex].ToString();                 
			//调用删除方法，删除记录			
			new LogicLayer.xk_bsdssqb_dblw().Delete(strid);								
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
			// The shown number is ItemIndex + 1: the first data row has index 0 and shows 1. Items
			// without lblXh are skipped.
			Label lbXh = (Label)e.Item.FindControl("lblXh");
			int IndexNo = e.Item.ItemIndex + 1;
			if(lbXh!=null)
				lbXh.Text = IndexNo.ToString();
			//为删除单元格加一个确认对话框
			LinkButton lk = (LinkButton)e.Item.FindControl("LinkButton1");
			// Answering Cancel in the browser confirm returns false and stops the delete postback.
			if(lk!=null)
				lk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#endregion		
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves without saving; Response.Redirect ends this request.
			Response.Redirect("../../index.aspx");
		}

	}
}
