/*
 * Lists zs_xj rows for the chosen nj and xslb, split by whether xh is empty, and lets the user
 * fill xh through the stored procedure p_xj_xhbp, blank xh on ticked rows, delete rows, or copy
 * grid rows into xj. The rdowp and rdoyp radios pick which half is listed and which buttons show.
 * Every data-changing handler ends with BindGrid, which re-reads the grid from the current
 * dropdown and radio state. GetChkID turns ticked rows into the comma-joined id list that the two
 * batch handlers split.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data;
	using System.Data.SqlClient;
	using GmisData;
	using Belbedor.Common;
	/// <summary>
	///	进行中职学校学生学号编排的页面
	///	其本的操作流程为：
	///    1、选择学生年级，学生类别，编排方式
	///	2、进行学号自动编排，编排完后直接保存到学生表中
	///	3、可以删除某一学生
	///	4、可以删除某批学生
	/// </summary>
	public class StudentIdAssignPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox AssignSerialBox;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.WebControls.RadioButton rdowp;
		protected System.Web.UI.WebControls.RadioButton rdoyp;
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		protected System.Web.UI.WebControls.DropDownList StudentCategoryDropDown;
		protected System.Web.UI.WebControls.ImageButton btnDelXs;
		protected System.Web.UI.WebControls.ImageButton btnDel;
		protected System.Web.UI.WebControls.ImageButton GenerateNoButton;
		protected System.Web.UI.WebControls.RadioButton SortByCollegeRadio;
		protected System.Web.UI.WebControls.RadioButton SortByMajorRadio;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			if(!Page.IsPostBack)
			{
				// Only the dropdowns are filled on first load; the grid stays empty until a query,
				// a radio change or an action calls BindGrid.
				BindDrop();
				// Button visibility follows whichever mode radio is checked in markup; later
				// switches go through rdoyp_CheckedChanged and rdowp_CheckedChanged, which set the
				// same three flags.
				if (rdowp.Checked)
				{
					btnDel.Visible=false;
					GenerateNoButton.Visible=true;
					btnSave.Visible=false;
				}
				else
				{
					btnDel.Visible=true;
					GenerateNoButton.Visible=false;
					btnSave.Visible=true;
				}
			} 
		}
		/// <summary>
		/// 绑定年级和学生类别
		/// </summary>
		private void BindDrop()
		{
			GradeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from zs_xj order by nj");
			GradeDropDown.DataTextField="nj";
			GradeDropDown.DataValueField="nj";
			GradeDropDown.DataBind();
           
			// Only dm_xslb rows whose xsfl starts with '2' are offered; the selected xslbm is what
			// BindGrid and btnxh_Click pass as @xslb.
			StudentCategoryDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='2'").Tables[0].DefaultView;
			StudentCategoryDropDown.DataTextField="xslb";
			StudentCategoryDropDown.DataValueField="xslbm";
			StudentCategoryDropDown.DataBind();
		}
		/// <summary>
		/// 绑定学生
		/// 根据年级，学号制，编排方式得以查询
		/// </summary>
		private void BindGrid()
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();

			strSql.Append("select a.id,a.xh,a.xm,a.xb,a.nj,");
			strSql.Append(" a.yxsh,a.zydm from zs_xj a where 1=1");

			// The grade condition is optional, yet @nj is still added to the parameters below even
			// when the text does not reference it.
			if(GradeDropDown.SelectedValue!="")
				strSql.Append(" and a.nj=@nj");
			
			// isnull maps null to '', so rdoyp lists rows whose xh holds text and the other mode
			// lists rows where xh is null or empty.
			if(rdoyp.Checked)
				strSql.Append(" and isnull(a.xh,'')<>'' ");
			else
				strSql.Append(" and isnull(a.xh,'')=''");
			strSql.Append(" and xslb=@xslb");
			
			// SortByMajorRadio orders by zydm before yxsh, otherwise yxsh comes first; dsbh and xm
			// break ties. btnxh_Click sends the same radio choice to p_xj_xhbp.
			if (SortByMajorRadio.Checked)
			{
				strSql.Append(" order by a.zydm,a.yxsh,a.dsbh,a.xm");
			}
			else
			{
				strSql.Append(" order by a.yxsh,a.zydm,a.dsbh,a.xm");
			}
			SqlParameter[] arPara=new SqlParameter[2];
			arPara[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
			arPara[0].Value=GradeDropDown.SelectedValue;
			arPara[1]=new SqlParameter("@xslb",SqlDbType.NVarChar);
			arPara[1].Value=StudentCategoryDropDown.SelectedValue;
			DataTable dtTemp=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql.ToString(),arPara).Tables[0];
			this.lblNum.Text="(共:"+dtTemp.Rows.Count+"人)";
			dgData.DataSource=dtTemp.DefaultView;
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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.GenerateNoButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnxh_Click);
			this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
			this.btnDelXs.Click += new System.Web.UI.ImageClickEventHandler(this.btnDelXs_Click);
			this.rdoyp.CheckedChanged += new System.EventHandler(this.rdoyp_CheckedChanged);
			this.rdowp.CheckedChanged += new System.EventHandler(this.rdowp_CheckedChanged);
			this.SortByMajorRadio.CheckedChanged += new System.EventHandler(this.Rdpx1_CheckedChanged);
			this.SortByCollegeRadio.CheckedChanged += new System.EventHandler(this.Rdpx2_CheckedChanged);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}
		#region 数据表格操作
		/// <summary>
		/// 生成数据表格样式以及控制浏览器发送Post的事件处理
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");

			}
			// The per-row delete link is found by its markup id Linkbutton2; cancelling the
			// confirm returns false and stops the postback, so dgData_DeleteCommand runs only
			// after the user agrees.
			LinkButton lnkBut=(LinkButton)e.Item.FindControl("Linkbutton2");
            if(lnkBut!=null)
            lnkBut.Attributes.Add("onclick","return confirm('确定要删除该学生信息吗?')");
		}

		/// <summary>
		/// 删除该学生
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		   // Removes the whole zs_xj row, not just its xh, using the DataKeys entry at the clicked
		   // row's position, then rebinds.
		   SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from zs_xj where id=@id",new SqlParameter[]{new SqlParameter("@id",dgData.DataKeys[e.Item.ItemIndex])});
           BindGrid();
		}
		#endregion
        /// <summary>
        /// Joins cell 1 of every row whose chkSel box is ticked, e.g. rows holding 12 and 15 give
        /// "12,15"; returns "" when none are ticked. Every row must contain chkSel, or the Checked
        /// read throws on null.
        /// </summary>
        private string GetChkID()
        {
            int i=0;

            string chkid="";
            for (i=0;i<dgData.Items.Count;i++)
            {
                DataGridItem dgItem=dgData.Items[i];
                CheckBox cboSel=(CheckBox)dgItem.FindControl("chkSel");
                if (cboSel.Checked) 
                    chkid=chkid +dgItem.Cells[1].Text + ",";
            }

            if (chkid!="")
                chkid=chkid.Substring(0,chkid.Length-1);

            return chkid;
        }
        /// <summary>
		/// 批量删除学生
		/// </summary>
		private void btnDelXs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            string pl="";
            pl=this.GetChkID();
			// Split runs before the empty check and yields one empty element for "", which is why
			// emptiness is tested on pl rather than on plx.
			string[] plx=pl.Split(',');
            if (pl=="")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {  
               for  (int i=0;i<plx.Length;i++)
			   {
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Delete from zs_xj where id=@id",new SqlParameter[]{new SqlParameter("@id",plx[i])});
			   }
            }
          
			BindGrid();
		}
		/// <summary>
		/// 是否已编排学生学号
		/// </summary>
		private void rdoyp_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mode for rows that already have xh: generation is hidden, while clearing xh and
			// copying into xj become available.
			btnDel.Visible=true;
			GenerateNoButton.Visible=false;
			btnSave.Visible=true;
			BindGrid();
		}
		/// <summary>
		/// 是否编排学生学号
		/// </summary>
		private void rdowp_CheckedChanged(object sender, System.EventArgs e)
		{
			btnDel.Visible=false;
			GenerateNoButton.Visible=true;
			btnSave.Visible=false;
			BindGrid();
		}
		/// <summary>
		/// 保存学号
		/// 防止插入重新检查
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
		
			// Copies every row currently in the grid, ticked or not, from zs_xj into xj, one
			// insert ... select per row keyed by the id in cell 1.
			foreach(DataGridItem dataitem in this.dgData.Items)
			   {
					System.Text.StringBuilder strSql=new System.Text.StringBuilder();
					// The xj column list and the zs_xj select list must keep the same count and
					// order, because insert ... select pairs columns by position.
					strSql.Append("insert into xj(xh,xm,passwd,xslb,nj,xmpy,sfzh,xb,jg,csrq,gbm,mzm,hyzkm,zzmmm,rdrq,rxrq,kslym,jtdqm,xzqh,jtdz,rxfsm,whcdm,rxqxwm,ybyyxm,ybyyx,ybyrq,ygzdw,dwdz,sfydwwp,sflxry,pylbm,yxsh,zydm,dsbh,xwlx,yjfx,byzh,bysj,xwzh,sqxwrq,sxwrq,fpdw,fpdwlb,zyjszcm,gbzwm,hxszy,hxssj,hssyxm,hsszym,hssxwzh,hssxwrq,xjydbj,jsxym,jsxyrq,qfbj,xsfl,email,lxdh,lxdz,sjhm,ssdh,jtdh,gzdw,tc,ah,xqbh,bz,status,dqxq,zczt,gghcj) select ");
					strSql.Append("xh,xm,passwd,xslb,nj,xmpy,sfzh,xb,jg,csrq,gbm,mzm,hyzkm,zzmmm,");
					strSql.Append("rdrq,rxrq,kslym,jtdqm,xzqh,jtdz,rxfsm,whcdm,rxqxwm,ybyyxm,ybyyx,");
					strSql.Append("ybyrq,ygzdw,dwdz,sfydwwp,sflxry,pylbm,yxsh,zydm,dsbh,xwlx,yjfx,byzh,");
					strSql.Append("bysj,xwzh,sqxwrq,sxwrq,fpdw,fpdwlb,zyjszcm,gbzwm,hxszy,hxssj,hssyxm,hsszym,");
					strSql.Append("hssxwzh,hssxwrq,xjydbj,jsxym,jsxyrq,qfbj,xsfl,email,lxdh,lxdz,sjhm,ssdh,");
					// The xh not in (select xh from xj) guard makes repeat saves skip students
					// already copied, so a second click adds no duplicates.
					strSql.Append("jtdh,gzdw,tc,ah,xqbh,bz,status,dqxq,zczt,gghcj from zs_xj where id=@id and xh not in(select xh from xj)");
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql.ToString(),new SqlParameter[]{new SqlParameter("@id",dataitem.Cells[1].Text)});
			   }
				BindGrid();
				PageCtrl.ShowMessage(this,"保存成功");
		}
		/// <summary>
		/// 按学生类别以及学号编排方式产生学号
		/// </summary>
		private void btnxh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The xhbm prefix for the selected category and xhlen from syspara are only checked
			// here; p_xj_xhbp receives neither, just @nj, @xslb and @pxfs.
			string lbxh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhbm from dm_xhbpdmb where xslbm=@xslbm",new SqlParameter[]{new SqlParameter("@xslbm",this.StudentCategoryDropDown.SelectedValue)}),"").ToString();
			string xhlen=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhlen from syspara"),"").ToString();
			// Generation is refused when xhlen is empty or shorter than the prefix, e.g. a
			// 6-character prefix with xhlen 4; a prefix exactly xhlen long passes. A non-numeric
			// xhlen makes int.Parse throw.
			if(xhlen=="")
				PageCtrl.ShowMessage(this,"学号自定义长度未维护,请在系统参数设置中维护！");
			else if(lbxh.Length>int.Parse(xhlen))
				PageCtrl.ShowMessage(this,"学号自定义前缀长度大于学号总长度,无法产生流水号,请核实！");
			else
			{
				SqlParameter[] arPara=new SqlParameter[3];
				arPara[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
				arPara[0].Value=this.GradeDropDown.SelectedValue;
				arPara[1]=new SqlParameter("@xslb",SqlDbType.NVarChar);
				arPara[1].Value=this.StudentCategoryDropDown.SelectedValue;
				arPara[2]=new SqlParameter("@pxfs",SqlDbType.NVarChar);
				if (SortByMajorRadio.Checked)
					arPara[2].Value="1";
				else
					arPara[2].Value="2";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xj_xhbp",arPara);
				BindGrid();
			}	
		}
		/// <summary>
		/// 清除所选学生学号
		/// </summary>
		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears xh on ticked rows by setting it to '' rather than null; BindGrid's isnull
			// treats both alike, so these rows move back to the list shown under rdowp.
			string pl="";
            pl=this.GetChkID();

			string[] plx=pl.Split(',');
            if (pl=="")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {  
               for  (int i=0;i<plx.Length;i++)
			   {
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update zs_xj set xh='' where id=@id",new SqlParameter[]{new SqlParameter("@id",plx[i])});
			   }
            }
			BindGrid();
		}

		/// <summary>
		/// Both sort radios only rebind; BindGrid reads SortByMajorRadio itself to choose the
		/// order.
		/// </summary>
		private void Rdpx1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void Rdpx2_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}
	}
}
