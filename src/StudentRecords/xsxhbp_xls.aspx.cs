/*
 * Lists rows of zs_xj for one grade and one student category, and lets staff assign, clear, delete
 * and transfer their student numbers (xh). On first load BindDrop fills the grade and category
 * lists. BindGrid rebuilds the query from those lists and the radio buttons, and each action
 * handler calls it again afterwards so the grid and its head count show the table's new state.
 * With rdoyp checked the page offers clearing numbers and moving rows into xj; otherwise it offers
 * assigning numbers through the p_xj_xhbp procedure. Checked rows are read back by GetChkID, and
 * values spliced into SQL text go through SqlText.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using GmisData;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// xsxhbp_xls 的摘要说明。
	/// xsxhbp_xls.aspx.cs
	/// </summary>
	public class xsxhbp_xls : Nsoft.Common.PageBase
	{
		#region 窗体控件
		/// <summary>
		/// Shows the row count of the last BindGrid query, e.g. "(共:42人)".
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtfpxh;
		protected System.Web.UI.WebControls.DropDownList droXWLX;
		/// <summary>
		/// rdoyp selects rows whose xh is filled and rdowp selects rows with an empty or null xh;
		/// the pair also decides which action buttons are visible.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton rdoyp;
		protected System.Web.UI.WebControls.RadioButton rdowp;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		/// <summary>
		/// ImageButton1 assigns numbers, btnDel clears them and btnSave transfers rows to xj; the
		/// rdoyp and rdowp handlers switch which of them are visible.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Button btnDel1;
		protected System.Web.UI.WebControls.ImageButton btnDel;
		protected System.Web.UI.WebControls.Button btnDelXs1;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// Rdpx1 sorts by major (zydm) first and Rdpx2 by department (yxsh) first; the same choice
		/// is passed to p_xj_xhbp as "1" or "2".
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton Rdpx1;
		protected System.Web.UI.WebControls.RadioButton Rdpx2;
		#endregion

		protected System.Web.UI.WebControls.ImageButton btnDelXs;

        /// <summary>
        /// The first request only fills the drop-downs and sets up the buttons; the grid stays
        /// empty until a query or a radio change calls BindGrid.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            if (!Page.IsPostBack)
            {
                //绑定年级、学制类别下拉框
                BindDrop();

				//根据是否有学号显示按钮
				if (rdowp.Checked)
				{
					// Rows without numbers can only be numbered, so the clear and transfer buttons
					// are hidden.
					btnDel.Visible=false;
					ImageButton1.Visible=true;
					btnSave.Visible=false;
				}
				else 
				{
					btnDel.Visible=true;
					ImageButton1.Visible=false;
					btnSave.Visible=true;
				}			

            }

        }
		

        /// <summary>
        /// 绑定下拉列表
        /// </summary>
        private void BindDrop()
        {
            // Grades come from the distinct nj values already present in zs_xj, so a grade with no
            // rows cannot be chosen.
            drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from zs_xj order by nj");
            drpnj.DataTextField="nj";
            drpnj.DataValueField="nj";
            drpnj.DataBind();

            // Only categories whose xsfl begins with '1' are listed; the value bound is the code
            // xslbm, which BindGrid and the number procedure compare against xslb.
            droXWLX.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='1'").Tables[0].DefaultView;
            droXWLX.DataTextField="xslb";
            droXWLX.DataValueField="xslbm";
            droXWLX.DataBind();
        }

        /// <summary>
        /// 绑定数据网格控件
        /// </summary>
        private void BindGrid()
        {
            // The query starts with "where 1=1" so that each optional filter can be appended
            // uniformly as " and ...".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.id,a.xh,a.xm,a.xb,a.nj,");            
            strSql.Append(" a.yxsh,a.zydm from zs_xj a where 1=1");
			
            if (drpnj.SelectedValue!="")
                strSql.Append(" and a.nj='"+SqlText(drpnj.SelectedValue)+"'");
			
			//已排FF，未排FF
			if (rdoyp.Checked)
                 strSql.Append(" and isnull(a.xh,'')<>'' ");
			else
				 strSql.Append(" and isnull(a.xh,'')=''");
			// The category filter is always applied, so with no category selected it becomes
			// xslb='' and matches only rows with an empty category.
			strSql.Append(" and xslb='"+SqlText(droXWLX.SelectedValue)+"'");

			//是否按专业排序
			if (Rdpx1.Checked)
				strSql.Append(" order by a.zydm,a.yxsh,a.dsbh,a.xm");
			else
				strSql.Append(" order by a.yxsh,a.zydm,a.dsbh,a.xm");

            // The same table feeds both the count label and the grid, so the two always agree
            // after a rebind.
            DataTable myDT=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql.ToString()).Tables[0];
            lblNum.Text="(共:"+myDT.Rows.Count.ToString()+"人)";
            dgData.DataSource=myDT.DefaultView;
            dgData.DataBind();
        }
		/// <summary>
		/// 取得最大流水号(7位、前2位－年级)
		/// </summary>
        private void GetMaxXh7()
        {
			string strXh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhbm from dm_xhbpdmb where xslbm='"+SqlText(droXWLX.SelectedValue)+"'"),"").ToString();

			try
			{
				strXh=strXh.ToUpper().Replace("YY",drpnj.SelectedValue.Substring(2,2));
				int intZd=7-strXh.Length;
				int maxXh=int.Parse((string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(max(right(xh,"
					+intZd.ToString()+")),0) from zs_xj where xh like '"+SqlText(strXh)+"%'"));
				maxXh++;
				string strZero="000"+maxXh.ToString();
				strXh=strXh+strZero.Substring(strZero.Length-intZd,intZd);
			}
			catch
			{
			}
        }
		/// <summary>
		/// 取得最大流水号(10位、前4位－年级)
		/// </summary>
		private void GetMaxXh10()
        {
			string strXh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhbm from dm_xhbpdmb where xslbm='"+SqlText(droXWLX.SelectedValue)+"'"),"").ToString();
			try
			{
				strXh=strXh.ToUpper().Replace("YYYY",drpnj.SelectedValue);
				int intZd=10-strXh.Length;
				int maxXh=int.Parse((string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(max(right(xh,"
					+intZd.ToString()+")),0) from zs_xj where xh like '"+SqlText(strXh)+"%'"));
				maxXh++;
				string strZero="000000"+maxXh.ToString();
				strXh=strXh+strZero.Substring(strZero.Length-intZd,intZd);
			}
			catch
			{
			}
        }
		/// <summary>
		/// 取得最大流水号(12位、前4位－年级)
		/// </summary>
		private void GetMaxXh12()
		{
			string strXh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhbm from dm_xhbpdmb where xslbm='"+SqlText(droXWLX.SelectedValue)+"'"),"").ToString();
			strXh=strXh.ToUpper().Replace("YYYY",drpnj.SelectedValue);
			int intZd=12-strXh.Length;
			int maxXh=int.Parse((string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(max(right(xh,"
				+intZd.ToString()+")),0) from zs_xj where xh like '"+SqlText(strXh)+"%'"));
			maxXh++;
			string strZero="00000000"+maxXh.ToString();
			strXh=strXh+strZero.Substring(strZero.Length-intZd,intZd);
		}
		/// <summary>
		/// Checks the configured prefix for the selected category against the total length from
		/// syspara before working out a serial; an empty length or a prefix longer than it shows a
		/// message instead.
		/// </summary>
		private void GetMaxXh()
		{
			string strxh="";
			string strXh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhbm from dm_xhbpdmb where xslbm='"+SqlText(droXWLX.SelectedValue)+"'"),"").ToString();
			string  strxhlen=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhlen from syspara").ToString(),"").ToString();

			int intY=strXh.ToUpper().IndexOf('Y');
			int intX=strXh.ToUpper().IndexOf('X');

			if(strxhlen=="")
			{
				PageCtrl.ShowMessage(this,"学号自定义总长度未维护,请在系统参数设置中维护！");
			}
			else if(strXh.Length>int.Parse(strxhlen))
			{
				PageCtrl.ShowMessage(this,"学号自定义前缀长度大于学号总长度,无法产生流水号,请核实！");
			}
			else
			{
					int wlen=int.Parse(strxhlen)-strXh.Length;
				
					int maxXh=int.Parse((string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(max(right(xh,"+wlen.ToString()+")),0) from zs_xj where xh like '"+SqlText(strXh)+"%'"));
				

					for( int i=0;i<wlen;i++)
					{
						 strxh=strxh+strxh+"0";
					}
							
					strxh=strxh+maxXh.ToString();
				
					strXh=strXh+strxh.Substring(strxh.Length-wlen,wlen);
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the event handlers, Page_Load
		/// included, are attached before the page raises them.
		/// </summary>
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
			this.btnDelXs.Click += new System.Web.UI.ImageClickEventHandler(this.btnDelXs_Click);
			this.rdowp.CheckedChanged+=new System.EventHandler(this.rdowp_CheckedChanged);
			this.rdoyp.CheckedChanged+=new System.EventHandler(this.rdoyp_CheckedChanged);
			this.Rdpx1.CheckedChanged += new System.EventHandler(this.Rdpx1_CheckedChanged);
			this.Rdpx2.CheckedChanged += new System.EventHandler(this.Rdpx2_CheckedChanged);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
		this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
		this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
		this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion





		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs the query with the current grade, category, number status and sort order.
			BindGrid();
		}

        /// <summary>
        /// Only data rows have ItemIndex 0 or more; header and footer items carry -1, so they get
        /// no hover colouring.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0 )
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            // Returning the confirm result from onclick cancels the postback when the user answers
            // No, so no DeleteCommand is raised.
            LinkButton btnDel=(LinkButton)e.Item.FindControl("Linkbutton2");
            if (btnDel!=null)
            {
                btnDel.Attributes.Add("onclick","return confirm('确定要删除该学生信息吗?')");
            }
        }


		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
		}

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes the single row whose grid data key is the zs_xj id, then rebinds so the row
			// disappears from the list.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from zs_xj where id='"+SqlText(Convert.ToString(this.dgData.DataKeys[e.Item.ItemIndex]))+"'");
			BindGrid();
		}
		/// <summary>
		/// 取得选中结果
		/// </summary>
		/// <returns></returns>
		private string GetChkID()
		{
			// Builds a comma list of the second cell's text for each checked row; the callers use
			// it as the zs_xj id. With rows 5 and 9 checked the result is "5,9", and with none
			// checked it is "".
			int i=0;
			string Result="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dgItem=dgData.Items[i];
				CheckBox chkSel=(CheckBox)dgItem.FindControl("chkSel");
				if(chkSel.Checked == true )
				{
				  Result=Result+dgItem.Cells[1].Text+",";							
				}
            }
            // Drops the trailing comma left by the loop, e.g. "5,9," becomes "5,9".
            if (Result!="")
                Result=Result.Substring(0,Result.Length-1);
            return Result;
        }

		/// <summary>
		/// 批量删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelXs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removes the checked rows from zs_xj entirely, one DELETE per id; with nothing
			// checked only an alert is written and the grid is rebound.
			string strID="";
			strID=GetChkID();
			string[] ArrID=strID.Split(',');

			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			}
			else
			{
				for(int i=0;i<ArrID.Length;i++)
				{
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Delete from zs_xj where id='"+SqlText(ArrID[i])+"'");					
				}
			}

			BindGrid();
		}

		/// <summary>
		/// Rows that have numbers can have them cleared or be moved to xj, so those buttons are
		/// shown and the number-assigning button is hidden.
		/// </summary>
		private void rdoyp_CheckedChanged(object sender, System.EventArgs e)
		{
			btnDel.Visible=true;
			ImageButton1.Visible=false;
			btnSave.Visible=true;
			BindGrid();
		}
		private void rdowp_CheckedChanged(object sender, System.EventArgs e)
		{
			btnDel.Visible=false;
			ImageButton1.Visible=true;
			btnSave.Visible=false;
			BindGrid();
		}

		/// <summary>
		/// Processes every row currently in the grid, not only the checked ones, and sends the
		/// INSERT and the conditional DELETE for each row as one batch.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem dgItem in dgData.Items)
			{
				StringBuilder strSql=new StringBuilder();
				// The insert names its columns: each is copied into the xj column of the same name.
				strSql.Append("insert into xj(xh,xm,passwd,xslb,nj,xmpy,sfzh,xb,jg,csrq,gbm,mzm,hyzkm,zzmmm,rdrq,rxrq,kslym,jtdqm,xzqh,jtdz,rxfsm,whcdm,rxqxwm,ybyyxm,ybyyx,ybyrq,ygzdw,dwdz,sfydwwp,sflxry,pylbm,yxsh,zydm,dsbh,xwlx,yjfx,byzh,bysj,xwzh,sqxwrq,sxwrq,fpdw,fpdwlb,zyjszcm,gbzwm,hxszy,hxssj,hssyxm,hsszym,hssxwzh,hssxwrq,xjydbj,jsxym,jsxyrq,qfbj,xsfl,email,lxdh,lxdz,sjhm,ssdh,jtdh,gzdw,tc,ah,xqbh,bz,status,dqxq,zczt,gghcj,xxfsm,hxsxkmlm,sxsxwdwm,zkzh,gzdwtxdz,gzdwym,gznx,xz,xxdd,bkbyzh,bkxwzh,zjlx) select ");
				strSql.Append("xh,xm,passwd,xslb,nj,xmpy,sfzh,xb,jg,csrq,gbm,mzm,hyzkm,zzmmm,");
				strSql.Append("rdrq,rxrq,kslym,jtdqm,xzqh,jtdz,rxfsm,whcdm,rxqxwm,ybyyxm,ybyyx,");
				strSql.Append("ybyrq,ygzdw,dwdz,sfydwwp,sflxry,pylbm,yxsh,zydm,dsbh,xwlx,yjfx,byzh,");
				strSql.Append("bysj,xwzh,sqxwrq,sxwrq,fpdw,fpdwlb,zyjszcm,gbzwm,hxszy,hxssj,hssyxm,hsszym,");
				strSql.Append("hssxwzh,hssxwrq,xjydbj,jsxym,jsxyrq,qfbj,xsfl,email,lxdh,lxdz,sjhm,ssdh,");
				strSql.Append("jtdh,gzdw,tc,ah,xqbh,bz,status,dqxq,zczt,gghcj,xxfsm,hxsxkmlm,sxsxwdwm,zkzh,gzdwtxdz,gzdwym,gznx,xz,xxdd,bkbyzh,bkxwzh,zjlx");
				// A row is copied only if its xh is not yet in xj; otherwise nothing is inserted
				// and the zs_xj row stays.
				strSql.Append(" from zs_xj where id='"+SqlText(dgItem.Cells[1].Text)+"' and xh not in(select xh from xj)");
				// @@rowcount is that of the INSERT just before it, so the source row is removed
				// only after it was actually copied; skipped rows stay visible after the rebind.
				strSql.Append(" if @@rowcount>0 delete from zs_xj where id='"+SqlText(dgItem.Cells[1].Text)+"'");
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql.ToString());
			}
			// The success message appears whether or not any row was copied.
			PageCtrl.ShowMessage(this,"转入成功！");

			BindGrid();
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The prefix for the category and the total length from syspara are only checked here;
			// the numbering itself is left to the stored procedure. A 6-character prefix with a
			// total length of 10 passes, and with a length of 5 the message is shown. A
			// non-numeric length makes int.Parse throw.
			string strXh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhbm from dm_xhbpdmb where xslbm='"+SqlText(droXWLX.SelectedValue)+"'"),"").ToString();
			string strxhlen=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xhlen from syspara").ToString(),"").ToString();
			if(strxhlen=="")
			{
				PageCtrl.ShowMessage(this,"学号自定义总长度未维护,请在系统参数设置中维护！");
			}
			else if(strXh.Length>int.Parse(strxhlen))
			{
				PageCtrl.ShowMessage(this,"学号自定义前缀长度大于学号总长度,无法产生流水号,请核实！");
			}
			else
			{
				// Grade, category and sort mode are passed as parameters, so they are not spliced
				// into SQL text.
				SqlParameter[] parm=new SqlParameter[3];
				parm[0]=new SqlParameter("@nj",SqlDbType.VarChar);
				parm[0].Value=drpnj.SelectedValue;
				parm[1]=new SqlParameter("@xslb",SqlDbType.VarChar);
				parm[1].Value=droXWLX.SelectedValue;
				parm[2]=new SqlParameter("@pxfs",SqlDbType.VarChar);
				if(Rdpx1.Checked)
					parm[2].Value="1";
				else
					parm[2].Value="2";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xj_xhbp",parm);
				BindGrid();
			}
		}

		/// <summary>
		/// Clearing sets xh to '' for each checked row, which moves those rows into the "without
		/// number" view so they can be numbered again.
		/// </summary>
		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strID="";
			strID=GetChkID();
			string[] ArrID=strID.Split(',');

			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			}
			else
			{
				for(int i=0;i<ArrID.Length;i++)
				{
									SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update zs_xj set xh='' where id='"+SqlText(ArrID[i])+"'");					
				}
			}

			BindGrid();
		}



		/// <summary>
		/// Both sort buttons only rebind, so the grid picks up the new ORDER BY without any other
		/// change.
		/// </summary>
		private void Rdpx1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void Rdpx2_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string SqlText(string value)
		{
			// Doubling each single quote keeps the value inside its quoted SQL literal, e.g.
			// O'Neil becomes O''Neil; null yields an empty string.
			if (value==null)
				return "";
			return value.Replace("'","''");
		}
	}

}
