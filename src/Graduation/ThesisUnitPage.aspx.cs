/*
 * Lists xw_xwlwmsdjb records joined to xj, with an outer join to db_xswsjlb, and lets a unit be
 * picked per record from drpssdw and saved. On the first request Page_Load puts the current year
 * in txtssnd. cmdQuery calls BindData, which pages and numbers the rows. ItemDataBound fills each
 * row's dropdown from xk_wsdwjbxx and selects cell 7's value. UpdateCommand replaces that wslwbh's
 * db_xswsjlb row using txtssnd, xh and the chosen dwdm.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Graduation
{
	public class ThesisUnitPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtssnd;
		protected System.Web.UI.WebControls.TextBox txtSearchInfo;
		protected SearchNj SearchNj1;
	
		/// <summary>
		/// The year is set only on the first request, so a year the user edits survives postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.txtssnd.Text=System.DateTime.Now.Year.ToString();
			}
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		private  void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The count includes all matching rows, not only those on the current page.
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Clamps a stored page index that the new result set cannot reach, then binds
				// again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			int j=0;
			//实现datagrid分页 从第一条开始的自动编号
			for (int i=0 ;i<dgData.Items.Count ;i++ )
			{
				j=i;  j=j+1;
				dgData.Items[i].Cells[0].Text=j.ToString();
			}				
			
		}

		public string BuildSQL()
		{
			string strsql="select convert(varchar(10),a.wslwdjrq,120) wslwdjrq,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),a.xh,b.xm,a.wslwbh,";
			// *= is SQL Server's old left-outer-join syntax: every a row is kept, and c.wsdwdm is
			// NULL where db_xswsjlb has no matching xh and wslwbh.
			strsql+="c.wsdwdm  from xw_xwlwmsdjb a,xj b,db_xswsjlb c where a.xh=b.xh and a.xh*=c.xh and a.wslwbh*=c.wslwbh";
		
			// The filter is always added, so a blank search box matches only rows whose xh or
			// wslwbh is an empty string.
			string searchInfo=this.txtSearchInfo.Text.Replace("'","''");
			strsql=strsql+" and (a.xh='"+searchInfo+"' or a.wslwbh='"+searchInfo+"')";
			strsql+=" order by a.wslwbh";
			return strsql;
		}
		


		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Runs for every grid item, including the header and footer, where drpssdw is not found.
		/// It also queries the database for each item, both for the branch test and for the list.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			System.Web.UI.WebControls.DropDownList drpssdw;
			string strdw="";
			string strxh="";
			drpssdw=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw");
			// All branches bind the same list of dwbz='2' units ordered by dwmc, with dwdm as the
			// value.
			if (txtSearchInfo.Text.Trim().IndexOf("B")>0 || ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select right(xsfl,1) from xj where xh='"+txtSearchInfo.Text.Trim().Replace("'","''")+"'"),"").ToString()=="1")
			{
				if (txtSearchInfo.Text.Trim().IndexOf("B")>0)
				{
					strxh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xh from xw_xwlwmsdjb"),"").ToString();
					if (drpssdw!=null)
					{
						strdw="select dwdm,dwmc from xk_wsdwjbxx where dwbz='2' order by dwmc";
						drpssdw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strdw).Tables[0].DefaultView;

						drpssdw.DataTextField="dwmc";
						drpssdw.DataValueField="dwdm";
						drpssdw.DataBind();
						// The placeholder has the value "", which UpdateCommand treats as no
						// choice.
						drpssdw.Items.Insert(0,new ListItem("--请选择--",""));
					}
				}
				else
				{
					if (drpssdw!=null)
					{
						strdw="select dwdm,dwmc from xk_wsdwjbxx where dwbz='2' order by dwmc";
						drpssdw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strdw).Tables[0].DefaultView;

						drpssdw.DataTextField="dwmc";
						drpssdw.DataValueField="dwdm";
						drpssdw.DataBind();
						drpssdw.Items.Insert(0,new ListItem("--请选择--",""));
					}
				}
				
			}
			else
			{
				if (drpssdw!=null)
				{
					strdw="select dwmc,dwdm from xk_wsdwjbxx where dwbz='2' order by dwmc";
					drpssdw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strdw).Tables[0].DefaultView;
					drpssdw.DataTextField="dwmc";
					drpssdw.DataValueField="dwdm";
					drpssdw.DataBind();
					drpssdw.Items.Insert(0,new ListItem("--请选择--",""));
				}

			}

			if (drpssdw!=null)
			{
				// Selects the unit whose dwdm equals cell 7, so a row with no db_xswsjlb match
				// keeps the placeholder.
				for (int i=0; i<drpssdw.Items.Count; i++)
				{
					if (e.Item.Cells[7].Text==drpssdw.Items[i].Value)
						drpssdw.Items[i].Selected =true;
				}

			}

		}
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			System.Web.UI.WebControls.DropDownList drpssdw;
			drpssdw=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw");
			// A save goes ahead only when a real unit is selected.
			if (drpssdw.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择送审单位!"); 
			else
			{
				SqlParameter[] para=new SqlParameter[4];
				// Cell 5 gives wslwbh and cell 1 gives xh.
				para[0]=new SqlParameter("@wslwbh",e.Item.Cells[5].Text);
				para[1]=new SqlParameter("@ssnd",this.txtssnd.Text);
				para[2]=new SqlParameter("@xh",e.Item.Cells[1].Text);
				para[3]=new SqlParameter("@wsdwdm",drpssdw.SelectedValue);
				// The delete runs first, so saving twice replaces the row instead of adding a
				// second one. The insert has no column list, so its values follow db_xswsjlb's
				// column order: ssnd, xh, wsdwdm and wslwbh, then three NULLs and '0'.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from db_xswsjlb where wslwbh=@wslwbh insert into db_xswsjlb select @ssnd,@xh,@wsdwdm,@wslwbh,null,null,null,'0'",para);
				PageCtrl.ShowMessage(this,"保存成功!"); 
			}
		
		}

		
	
	}
}
