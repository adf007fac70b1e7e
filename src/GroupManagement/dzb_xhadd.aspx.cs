/*
 * Lists rows of table xj, filtered by the checked py_xs entries, nj, xsfl and substrings of xh and
 * xm, and writes the checked grid rows into dt_dzb_xh under the zbdm chosen in drpdzb. The first
 * load only fills the filter lists and drpdzb. Image2 runs the search through BindGrid. Image1
 * reads the check boxes of the rows the grid rendered on the previous request, so a search must
 * come before an assignment. chkSelitem ticks or clears every row at once.
 */
namespace Gmis.GroupManagement
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;


	public class dzb_xhadd : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtfpxh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.DropDownList drpdzb;
		protected System.Web.UI.WebControls.DropDownList drpxsfl;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.CheckBox chkSelitem;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.CheckBoxList chkSel;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.BindDrop();
			}

		}
		private void BindDrop()
		{
			// Entries with xsbh '999' are left out, and each item's value is an xsbh that BindGrid
			// matches against a.yxsh.
			chkSel.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh<>'999'order by xsbh").Tables[0].DefaultView;
			chkSel.DataTextField = "xsmc";
			chkSel.DataValueField = "xsbh";
			chkSel.DataBind();

			drpnj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc");
			drpnj.DataTextField = "nj";
			drpnj.DataValueField = "nj";
			drpnj.DataBind();

			drpxsfl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
			drpxsfl.DataTextField = "xslb";
			drpxsfl.DataValueField = "xsfl";
			drpxsfl.DataBind();

			BindDZB();
		}
		private void BindDZB()
		{
			// The value of this list is the zbdm that Image1_ServerClick writes into dt_dzb_xh.
			drpdzb.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zbmc,zbdm from dt_dzbxx order by zbmc");			
			drpdzb.DataTextField = "zbmc";
			drpdzb.DataValueField = "zbdm";
			drpdzb.DataBind();
		}

		private void BindGrid()
		{
			// Builds a quoted, comma-separated IN list from the checked items, for example values
			// 01 and 03 give '01','03',, and the trailing comma is then cut off.
			string strsel = "";
			for (int i=0;i<chkSel.Items.Count;i++)
			{
				if(chkSel.Items[i].Selected)
				{
					strsel += "'" + chkSel.Items[i].Value.Replace("'","''") + "'," ;
				}
			}
			if (strsel!="")
				strsel =  strsel.Substring(0,strsel.Length-1); //去掉最后一个","

			System.Text.StringBuilder  sb=new System.Text.StringBuilder();
			// The xm column comes back as a link that opens student_info1.aspx for that xh, and
			// quotes are doubled because the script sits inside an SQL string literal. The '&'
			// replace runs first so that the '&lt;' and '&gt;' added later are not escaped again.
			sb.Append("select a.xh,'<a href=# onclick=javascript:window.open(''" + UrlBase + "/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,a.nj, ");
			// The key for zymc joins the first character of xsfl to zydm, so xsfl 'B1' and zydm
			// '0701' look up 'B0701'. 'where 1=1' lets every optional filter below begin with '
			// and'.
			sb.Append(" xsmc=(select xsmc from py_xs where xsbh=a.yxsh),a.zydm,zymc=(select zymc from v_zy where id =left(a.xsfl,1)+a.zydm) from xj a where 1=1");

			if (strsel!="")
				sb.Append(" and a.yxsh in(" + strsel.ToString()+")");
			if (drpnj.SelectedValue!="")
				sb.Append(" and a.nj='" + drpnj.SelectedValue.Replace("'","''") + "'");
			if (drpxsfl.SelectedValue!="")
				sb.Append(" and a.xsfl='" + drpxsfl.SelectedValue.Replace("'","''") + "'");

			// Both text filters match anywhere in the value, not only at its start.
			if(!txtxh.Text.Equals(""))
				sb.Append(" and a.xh like '%"+ txtxh.Text.Replace("'","''") + "%'");

			if(!txtxm.Text.Equals(""))
				sb.Append(" and a.xm like '%"+ txtxm.Text.Replace("'","''") + "%'");

			sb.Append("  order by a.xh ");

			DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sb.ToString()).Tables[0];
			// The count covers every row returned.
			lblNum.Text = "(共:" + dt.Rows.Count .ToString() + "人)";

			dgData.DataSource  = dt.DefaultView ;
			dgData.DataBind();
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
		
		private void InitializeComponent()
		{    
			this.chkSelitem.CheckedChanged += new System.EventHandler(this.chkSelitem_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have index -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private string GetChkID()
		{
			int i=0;
			string strVal="";
			for(i=0; i<dgData.Items.Count; i++)
			{
				DataGridItem ctl=dgData.Items[i];
				// Each row's check box has the id chkSel, and FindControl looks for it only inside
				// that row.
				CheckBox chk=((CheckBox)ctl.FindControl("chkSel"));
				if(chk.Checked) 
				{	
					// The text of the second cell is the value saved to dt_dzb_xh, so changing the
					// column order of dgData changes what gets assigned.
					strVal=strVal + ctl.Cells[1].Text + ",";
				}
			}
			if (strVal!="")
				strVal =  strVal.Substring(0,strVal.Length-1); //去掉最后一个","
			return strVal;
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strid = "";
			strid = GetChkID();//取选中的ID，用","隔开
			string[] Arraychk ;
			// Splitting an empty string still yields one empty element, so emptiness is tested on
			// strid rather than on the array length.
			Arraychk=strid.Split(',');

			if (strid=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				string strxh = "";
				for (int j=0;j<Arraychk.Length;j++)
				{
					if (j>0)
						strxh += ",";
					strxh += "'" + Arraychk[j].Replace("'","''") + "'";
				}
				// Existing pairs for this zbdm and these xh are removed first, so repeating an
				// assignment adds no duplicate rows. Pairs under any other zbdm are left as they
				// are.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"DELETE FROM dt_dzb_xh where zbdm='"+ drpdzb.SelectedValue.Replace("'","''") +"' and xh in(" + strxh + ")");
				for (int i=0;i<Arraychk.Length;i++)
				{
					
					// Each xh gets its own INSERT, with the values in the order zbdm, then xh.
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"INSERT INTO dt_dzb_xh SELECT '" + drpdzb.SelectedValue.Replace("'","''") + "','" + Arraychk[i].Replace("'","''") + "'");
				}
								
				// Rebinding redraws the grid from the current filters, which clears the row check
				// boxes.
				BindGrid();
				PageCtrl.ShowMessage(this,"分配成功");
			}

		}

		private void chkSelitem_CheckedChanged(object sender, System.EventArgs e)
		{
			foreach(DataGridItem ctl in dgData.Items)
			{
				CheckBox chk=((CheckBox)ctl.FindControl("chkSel"));
				if(chk!=null)
				{
					chk.Checked=chkSelitem.Checked;
				}			
			}
		}

	}

	
}
