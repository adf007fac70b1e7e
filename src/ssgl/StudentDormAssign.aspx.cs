/*
 * Filters students from the xj table and assigns the checked ones to one dormitory record. On the
 * first request BindDrop fills the filter lists and the two dormitory lists, then fills drpss from
 * their current values. drpss is queried again whenever drpssl or drpsslb changes. Image2 runs
 * BindGrid to query and page the students. Image1 takes the checked student numbers from GetChkID
 * and, for each one, inserts a row into xg_ssgl_ssfpb and copies the dormitory's ssdh into xj,
 * then rebinds. The page index is kept in Session["page"] between postbacks.
 */
using Nsoft.Common;
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using GmisData;
using System.Data;

namespace Gmis.ssgl
{
    /// <summary>
    /// 学生宿舍分配表
    /// </summary>
	public class StudentDormAssign : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

        protected System.Web.UI.WebControls.TextBox txtfpxh;
		protected System.Web.UI.WebControls.DropDownList droXWLX;
		protected System.Web.UI.WebControls.DropDownList drpnj;
        

		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.DropDownList drpxb;
		protected System.Web.UI.WebControls.DropDownList drpxz;

		protected System.Web.UI.WebControls.DropDownList drpssl;
		protected System.Web.UI.WebControls.DropDownList drpsslb;
		protected System.Web.UI.WebControls.DropDownList drpss;
		/// <summary>
		/// Both date boxes are written into the insert as typed, with quotes doubled; an empty box
		/// becomes SQL null.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtksrq;
		protected System.Web.UI.WebControls.TextBox txtjzrq;
		/// <summary>
		/// Supplies yxValue and zyValue, which BindGrid adds as filters only when they are
		/// non-empty.
		/// </summary>
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Binding only on the first request keeps the user's selections, which rebinding on
            // every postback would replace before the event handlers read them.
            if (!Page.IsPostBack)
                BindDrop();
		}

        /// <summary>
        /// 绑定学院级联下拉框
        /// </summary>
		private void BindDrop()
		{
			//初始学院、专业下拉菜单
			SearchYxZy1.BindDrop(false);

            //学生类型
			this.droXWLX.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
			this.droXWLX.DataTextField = "xslb";
			this.droXWLX.DataValueField = "xslbm";
			this.droXWLX.DataBind();

            //年级
			this.drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc");
			this.drpnj.DataTextField = "nj";
			this.drpnj.DataValueField = "nj";
			this.drpnj.DataBind();

			this.drpssl.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select sslbh,sslmc from xg_ssgl_slw order by sslbh");
			this.drpssl.DataTextField = "sslmc";
			this.drpssl.DataValueField = "sslbh";
			this.drpssl.DataBind();

			this.drpsslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select sslb,sslbmc from xg_ssgl_sslb order by sslb");
			this.drpsslb.DataTextField = "sslbmc";
			this.drpsslb.DataValueField = "sslb";
			this.drpsslb.DataBind();
			// drpss must be bound after drpssl and drpsslb, because its query reads their
			// SelectedValue. It lists only rows whose qybj is '1', shows ssbh and ssdz joined by a
			// space, and uses id as the value.
			this.drpss.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,ssbh+' '+ssdz ssmc from xg_ssgl_ssxx where sslbh='"+SqlText(this.drpssl.SelectedValue)+"' and sslb='"+SqlText(this.drpsslb.SelectedValue)+"' and isnull(qybj,'')='1'");
			this.drpss.DataTextField = "ssmc";
			this.drpss.DataValueField = "id";
			this.drpss.DataBind();
		}

		/// <summary>
		/// 绑定DataGrid
		/// </summary>
		private void BindGrid()
		{			
			StringBuilder strSql = new StringBuilder();

			// The xm column is built in SQL as a link to the student's detail page. The name has
			// &, < and > turned into entities, with & replaced first so the & in &lt; and &gt; is
			// not escaped a second time.
			strSql.Append("select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,a.nj, ");
			// zymc is looked up by the first character of xsfl joined to zydm; for example, xsfl
			// starting with "1" and zydm "0801" give id "10801". "where 1=1" lets every filter
			// below begin with " and".
			strSql.Append(" a.yxsh,a.zydm,zymc=(select zymc from v_zy where id =left(a.xsfl,1)+a.zydm) from xj a where 1=1 ");

			// Each filter is added only when its list value is non-empty. drpxz is the exception:
			// "1" keeps rows whose sflxry is not '1', "2" keeps only rows where it is '1', and any
			// other value adds nothing.
			if(this.SearchYxZy1.yxValue!="")
				strSql.Append(" and a.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'");

			if(this.SearchYxZy1.zyValue!="")
				strSql.Append(" and a.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'");

			//年级
			if(drpnj.SelectedValue != "")
				strSql.Append(" and a.nj='"+SqlText(drpnj.SelectedValue)+"'");

			//学生类型
			if(this.droXWLX.SelectedValue != "")
				strSql.Append(" and a.xslb='"+SqlText(this.droXWLX.SelectedValue)+"'");
			
			//性别
			if(this.drpxb.SelectedValue != "")
				strSql.Append(" and a.xb='"+SqlText(this.drpxb.SelectedValue)+"'");
		
			//学生性质
			if(this.drpxz.SelectedValue == "1")
				strSql.Append(" and isnull(a.sflxry,'')<>'1'");
			else if(this.drpxz.SelectedValue == "2")
				strSql.Append(" and isnull(a.sflxry,'')='1'");

			strSql.Append("  order by a.xh ");

			DataTable MyDtData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql.ToString()).Tables[0] ;
			// The label shows the total number of matching rows, not the number on the current
			// page.
			this.lblNum.Text = "(共:"+MyDtData.Rows.Count.ToString()+"人)";
			
			// Reads the page index saved by dgData_PageIndexChanged, or "0" when none is stored.
			int pageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Ceiling division; for example, 25 rows with PageSize 10 give (25+9)/10 = 3 pages.
			int pageCount = (MyDtData.Rows.Count + dgData.PageSize - 1) / dgData.PageSize;
			// Clamps a saved index that the new result no longer reaches. With 3 pages and a saved
			// index of 5, the index becomes 2; with no rows, pageCount is 0 and the index is 0.
			if(pageIndex >= pageCount)
				pageIndex = pageCount > 0 ? pageCount - 1 : 0;
			dgData.CurrentPageIndex = pageIndex;

            dgData.DataSource = MyDtData.DefaultView;
            dgData.DataBind();
		}

		#region 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.drpssl.SelectedIndexChanged += new System.EventHandler(this.drpssl_SelectedIndexChanged);
			this.drpsslb.SelectedIndexChanged += new System.EventHandler(this.drpsslb_SelectedIndexChanged);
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
				// Header, footer and pager items have ItemIndex -1, so only data rows get the
				// hover highlight.
				if (e.Item.ItemIndex >=0)
				{ 
			
					e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
					e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				}
		}

		/// <summary>
		/// Walks only the rows of the page now shown. It joins the cell-1 text of each checked row
		/// with commas, e.g. "2021001,2021005", and returns "" when nothing is checked.
		/// </summary>
		private string GetChkID()
		{
			//获取选定的ID
			int i =0;
			string strID="";
			for  (i =0;i<dgData.Items.Count;i++)
			{
				DataGridItem nDataGridItem = dgData.Items[i];
				CheckBox chkSel =(CheckBox)nDataGridItem.FindControl("chkSel");
				if(chkSel.Checked==true)
				{
					strID = strID+nDataGridItem.Cells[1].Text + ",";
				}
			}
			if(strID != "")
				strID = strID.Substring(0,strID.Length-1);
			return(strID);
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//获取选定的ID
			string strID="";
			strID = GetChkID();
			string[] ID;

			// Splitting "" yields one empty element, so the strID=="" test, not ID.Length, decides
			// whether anything was selected.
			ID = strID.Split(',');
			if(strID=="")
				PageCtrl.ShowMessage(this,"请选择学生！");
			else if(this.drpss.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择待分配宿舍！");
			else
			{
					//将ID逐个进行操作
					for (int i=0;i<ID.Length;i++)
					{
						// Each student gets one batch, an insert followed by an update, sent in a
						// single ExecuteNonQuery call.
						string str1 = "insert into xg_ssgl_ssfpb(ssid,xh,ksrq,jzrq) select '"+SqlText(this.drpss.SelectedValue)+"','"+SqlText(ID[i])+"',";

						if(this.txtksrq.Text=="")
							str1+="null,";
						else
							str1+="'"+this.txtksrq.Text.Replace("'","''")+"',";
						if(this.txtjzrq.Text=="")
							str1+="null";
						else
							str1+="'"+this.txtjzrq.Text.Replace("'","''")+"'";
						// Sets the student's ssdh in xj to that of the chosen dormitory, so the
						// student record reflects the assignment.
						str1 = str1 +" update xj set ssdh=(select ssdh from xg_ssgl_ssxx where id='"+SqlText(this.drpss.SelectedValue)+"') where xh='"+SqlText(ID[i])+"'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str1);
					}
				// Rebinds once, after all students are processed, so the grid and count reflect
				// every insert.
				BindGrid();
				PageCtrl.ShowMessage(this,"分配成功");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before BindGrid runs, because BindGrid reads it back from
			// the session.
			this.Session["page"] = e.NewPageIndex;
			BindGrid();
		}

		private void drpssl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs the same query as BindDrop and drpsslb_SelectedIndexChanged; drpss depends on
			// both lists, so the three copies must stay the same.
			this.drpss.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,ssbh+' '+ssdz ssmc from xg_ssgl_ssxx where sslbh='"+SqlText(this.drpssl.SelectedValue)+"' and sslb='"+SqlText(this.drpsslb.SelectedValue)+"' and isnull(qybj,'')='1'");
			this.drpss.DataTextField = "ssmc";
			this.drpss.DataValueField = "id";
			this.drpss.DataBind();
		}

		private void drpsslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same query as drpssl_SelectedIndexChanged; a change in either list rebuilds the
			// dormitory choices.
			this.drpss.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,ssbh+' '+ssdz ssmc from xg_ssgl_ssxx where sslbh='"+SqlText(this.drpssl.SelectedValue)+"' and sslb='"+SqlText(this.drpsslb.SelectedValue)+"' and isnull(qybj,'')='1'");
			this.drpss.DataTextField = "ssmc";
			this.drpss.DataValueField = "id";
			this.drpss.DataBind();
		}
	}
}
