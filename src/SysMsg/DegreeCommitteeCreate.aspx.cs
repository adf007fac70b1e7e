/*
 * Creates a new set of xk_xwh rows under a prefix typed in txtjs and named by txtname, from a
 * pop-up opened by the list page. It first removes any rows already under that prefix. It then
 * either seeds a single head row or copies every row of the highest remaining prefix, and closes
 * the window.
 */
namespace Gmis.SysMsg
{
	using System; 
	using System.Data;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using Nsoft.Common;
	using GmisData;
	using LogicLayer;

	public class DegreeCommitteeCreate : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtname;
		protected System.Web.UI.WebControls.TextBox txtjs;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;

		#region 窗口加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{

				cmdAdd.Attributes.Add("onclick","return confirm('确定要创建该界学位评定委员会吗?')");
			}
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 增加届
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{

			if(txtjs.Text.Trim()=="" || txtname.Text.Trim()=="")
			{
				Response.Write("<script>alert('界数或名称必须填写！');</script>");
				return;
			}

			// Because this delete runs first, re-entering an existing prefix replaces its rows; if
			// that prefix was the highest, the copy below comes from the next highest one.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xk_xwh where left(xwhbh,2)=@js", new SqlParameter("@js",txtjs.Text));

			string addsql="";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select *  from xk_xwh ").Tables[0];
			// An empty table gets one active head row, for example "06" plus "00". Otherwise each
			// row of the highest prefix is copied with its suffix kept, the head row renamed and
			// qybz set to '0'. That insert has no column list, so its select must match the column
			// order of xk_xwh, and xw_fwh_yx links are not copied.
			if(dt.Rows.Count==0)
				addsql="insert into xk_xwh(xwhbh,xwhmc,qybz)  select @js+'00',@name,'1'   ";
			else
				addsql="insert into xk_xwh select @js+right(xwhbh,2),case when right(xwhbh,2)='00' then @name else xwhmc end,zxxm,fzxxm1,fzxxm2,fzxxm3,msxm1,msxm1dh,msxm2,msxm2dh,bz,zcry,qsnf,jznf,zrs,'0' from xk_xwh where left(xwhbh,2)=(select max(left(xwhbh,2)) from xk_xwh) ";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, addsql, new SqlParameter("@js",txtjs.Text), new SqlParameter("@name",txtname.Text));


			Response.Write("<script>window.close();</script>");
		}
		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
	}
}
