/*
 * Lists students whose xwzh lies between two entered values, limited to the degree type chosen in
 * cboXWLX, in a paged and optionally sorted grid. When Linkbutton1 is clicked, the checked rows'
 * xh values are collected by GetChkID and stored in Session["xwsyjds"]. A new window then opens
 * xw_syjdsprint1.aspx, passing the drpzsmb template and the degree type on the query string. That
 * page consumes the session list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
	public class xw_syjdsprint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList cboXWLX;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtxwzh1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DropDownList drpzsmb;
		protected System.Web.UI.WebControls.TextBox txtxwzh2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			System.Data.DataView dv;
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_XWLX").Tables[0].DefaultView;
			cboXWLX.DataSource = dv;
			cboXWLX.DataTextField="XWLX";
			cboXWLX.DataValueField="XWLXM";
			cboXWLX.DataBind();
		}
		private void BindData()
		{
			System.Data.DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];//获取结果
			this.lblRightID.Text="(共:"+dt.Rows.Count.ToString()+"人)";
			// The page index defaults to 0. The sort expression in Session["gxwzsmdsort"] defaults
			// to "", which keeps the query's order by xwzh.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());//绑定dataGrid
			//对DataTable排序
			dt.DefaultView.Sort=ts.IsNull(this.Session["gxwzsmdsort"],"").ToString();
			// The page size is parsed from the string PageBase.sPageSize.
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			this.dgData.DataSource=dt.DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// A stored page past the end makes DataBind throw, so binding is retried on the
				// last page.
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		private string BuildSQL()
		{
			string sSQL="select a.xh,a.xm,convert(varchar,a.csrq,111) csrq,a.jg,a.yxsh,convert(varchar,a.sxwrq,111) sxwrq,c.xwlx,a.xwzh,b.zymc,d.xsmc,xk_ml.mlmc";
			// The v_zy key is the first character of xsfl followed by zydm. xk_ml is matched on
			// the first two characters of b.jwzydm.
			sSQL+=" from xj a left join v_zy b on left(a.xsfl,1) +a.zydm=b.id left join xk_ml on left(b.jwzydm,2)=xk_ml.mldm left join dm_xwlx c on a.xwlx=c.xwlxm left join py_xs d on a.yxsh=d.xsbh";
			// xwzh<>'' drops students who have no number.
			sSQL+=" where xwzh<>'' and xslb in(select xslbm from dm_xslb where xwlx='"+SqlText(cboXWLX.SelectedValue)+"')";
            // xwzh is compared as text, so the range is lexical. The values "10" and "9" bound a
            // range that also contains "100" and "85".
            sSQL+=" and xwzh >='"+SqlText(txtxwzh1.Text.Trim()) +"' and xwzh<= '"+SqlText(txtxwzh2.Text)+"'";
			sSQL+=" order by xwzh ";
		return sSQL.ToString();
		}
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}
		public string DropML(string str)
		{
			// The string is handed to LogicLayer.CommonData.GetML and its result is returned
			// unchanged.
			return LogicLayer.CommonData.GetML(str);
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		//翻页
		#region dgData_PageIndexChanged 翻页操作
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		#endregion
		//练表项焦点
		#region "dgData_ItemCreated 练表项焦点"
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				
			}
		}
		#endregion
		#region "cmdQuery_ServerClick 查询（ImageButton事件）"
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion		
		#region "Linkbutton1_Click 导出字表"
		/// <summary>
		/// If nothing is checked, an alert is written and the method returns before the session or
		/// print window is touched. Otherwise the list is stored in session first, so that it
		/// exists when the opened page loads. The time value in the URL makes each window address
		/// different.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string xh="";
			xh=GetChkID(dgData);
			if(xh=="")
			{
				Response.Write("<SCRIPT>alert('请选择要打印的学生信息!')</SCRIPT>");
				return;
			}
			//用Session保存选择的学生学号
			Session.Add("xwsyjds",xh);
			//调用打印页面
			Page.RegisterStartupScript("1","<script language=javascript>window.open('xw_syjdsprint1.aspx?zsmb="+this.drpzsmb.SelectedValue+"&time="+System.DateTime.Now.ToString()+"&xwlx="+this.cboXWLX.SelectedValue+"','','height=10;width=10;');</script>");
		}
		#endregion

		
		#region GetChkID 循环所有练表项，当被选中时格式化其主键值：“4001,4002,...”。
		/// <summary>
		/// GetChkID 循环所有练表项，当被选中时格式化其主键值：“4001,4002,...”。
		/// </summary>
		/// <example>
		/// 	GetChkID(<练表项>);
		/// </example>
		/// <value cref="System.Web.UI.WebControls.DataGridItem"></value>
		/// <returns>返回被选中的练表项主键值（格式化）：“4001,4002,...”</returns>
		public static string GetChkID(DataGrid dgData)
		{
			// Each checked item adds its cell 0 text in quotes, with quotes doubled. Two checked
			// rows A and B produce 'A','B' after the last comma is removed. This form is inserted
			// directly into an in (...) list by xw_syjdsprint1.aspx.
			int i =0;
			string sID="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem ep=dgData.Items[i];
				CheckBox  ck=(CheckBox)ep.FindControl("chkSel");
				if(ck.Checked)
					sID+="'"+SqlText(ep.Cells[0].Text)+"',";
			}
			if(sID!="")
				sID=sID.Substring(0,sID.Length-1);
			return sID;
		}
		
		#endregion	
	}
}
