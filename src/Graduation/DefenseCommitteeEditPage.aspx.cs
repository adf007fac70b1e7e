/*
 * On first load, reads the id query value, fills labels from an xj row joined to lookup tables and
 * text boxes from the matching xw_lwdbxx row, then replaces five count boxes with live counts from
 * by_dbwyhxx and binds the grid of by_dbwyhxx rows. lblxh.Text carries the key through the page:
 * it becomes @bh for the counts, the grid, each insert or update and the clearing of sfzx, and
 * postback handlers read it back after Page_Load has set it. The grid handlers edit, add, delete
 * and cancel rows. Adding and updating also redo the counts, and the handlers that change data
 * finish by calling BindData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;



namespace Gmis.Graduation
{
	/// <summary>
	/// DefenseCommitteeEditPage 的摘要说明。
	/// </summary>
	public class DefenseCommitteeEditPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList txtxwhdm;
		protected System.Web.UI.WebControls.TextBox txtjsrs;
		protected System.Web.UI.WebControls.TextBox txtbdrs;
		protected System.Web.UI.WebControls.TextBox txtfjsrs;
		protected System.Web.UI.WebControls.TextBox txtqtrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
		protected System.Web.UI.WebControls.TextBox txtcjtprs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.DropDownList txtlwdbcj;
		protected System.Web.UI.WebControls.TextBox txtwjccqk;
		protected System.Web.UI.WebControls.DropDownList txtxwsyyf;
		protected System.Web.UI.WebControls.TextBox txtsxwyytkcj;
		protected System.Web.UI.WebControls.TextBox txtcxrs;
		protected System.Web.UI.WebControls.TextBox txtwkjsjdjzs;
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox txtyxxf;
		protected System.Web.UI.WebControls.TextBox txtbtyrs;
		protected System.Web.UI.WebControls.TextBox txtyxxf1;
		protected System.Web.UI.WebControls.TextBox txtqqrs;
		protected System.Web.UI.WebControls.TextBox txtzgf;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
		protected System.Web.UI.WebControls.TextBox txtzdf;
		protected System.Web.UI.WebControls.TextBox txtpc;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtpjf;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Label lblxh;		protected System.Web.UI.WebControls.Label lblid;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblxslx;
		protected System.Web.UI.WebControls.Label lblds;
		protected System.Web.UI.WebControls.Label lbllwtm;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.TextBox txtdbrq;
		/// <summary>
		/// lblxslx1, lblds1, lblyx1 and lblzy1 hold the codes behind the names shown in lblxslx,
		/// lblds, lblyx and lblzy; lblyx1 is what the update handler stores as ssyx.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxslx1;
		protected System.Web.UI.WebControls.Label lblds1;
		protected System.Web.UI.WebControls.Label lblyx1;

		protected System.Web.UI.WebControls.Label lblzy1;
		protected System.Web.UI.WebControls.Label lbllwid;
		protected System.Web.UI.WebControls.DataGrid dgData;

		protected System.Web.UI.WebControls.HyperLink cmdexit;
		protected System.Web.UI.WebControls.Label lblstatus;		protected System.Web.UI.WebControls.DropDownList drpdbcj;
		protected System.Web.UI.WebControls.TextBox txtqt;
		protected System.Web.UI.WebControls.TextBox txtqzsd;
		protected System.Web.UI.WebControls.RadioButtonList rbldbjl;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
  
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
				// Everything inside this block, including the exit link and the count boxes, runs
				// only when the id value is present and non-empty, while BindData below still runs
				// without it.
				if (Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					// Left joins keep the xj row when a lookup table has no match, which leaves
					// that name empty while the code from xj is still read.
					string s="select a.xh,a.xm,a.xslb xslbm,b.xslb,a.dsbh,c.dsxm,d.lwtm,a.yxsh,e.xsmc,a.zydm,f.mc zymc from xj a left join dm_xslb b on a.xslb=b.xslbm";
					s+=" left join xk_dsxx c on a.dsbh=c.dsbh left join xj_dblwxxb d on a.xh=d.xh left join py_xs e on a.yxsh=e.xsbh left join py_zy f";
					s=s+" on a.zydm=f.zydm where a.xh=@xh";
					DataTable dt=new DataTable();
					dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,s,new SqlParameter[] { new SqlParameter("@xh",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["id"],"").ToString()) }).Tables[0];
					DataRow dr;
					if (dt.Rows.Count > 0)
					{
						// Only the first row is used if the joins return several.
						dr=dt.Rows[0];
						lblxh.Text=dr["xh"].ToString();
						lblxm.Text=dr["xm"].ToString();
						lblds.Text=dr["dsxm"].ToString();
						lblds1.Text=dr["dsbh"].ToString();
						lblxslx.Text=dr["xslb"].ToString();
						lblxslx1.Text=dr["xslbm"].ToString();
						lblzy.Text=dr["zymc"].ToString();
						lblzy1.Text=dr["zydm"].ToString();
						lbllwtm.Text=dr["lwtm"].ToString();
						lblyx.Text=dr["xsmc"].ToString();
						lblyx1.Text=dr["yxsh"].ToString();
					
					}
					// With no xw_lwdbxx row for this xh, the boxes keep their markup values and
					// lblstatus is not set.
					s="select * from xw_lwdbxx where xh=@xh";
					dt=new DataTable();
					dt= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,s,new SqlParameter[] { new SqlParameter("@xh",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["id"],"").ToString()) }).Tables[0];

					if (dt.Rows.Count>0)
					{
                        dr = dt.Rows[0];
                        // A dbrq that is null or not a date leaves the date box empty.
                        DateTime dbrq;
                        if (DateTime.TryParse(dr["dbrq"].ToString(), out dbrq)) txtdbrq.Text = dbrq.ToString("yyyy-MM-dd");
                        // The values put into txtjsrs, txtbdrs, txtfjsrs and txtqt here are
                        // overwritten further down by counts from by_dbwyhxx; only the other boxes
                        // keep what this row holds.
                        txtjsrs.Text = dr["dbjss"].ToString();
                        txtbdrs.Text = dr["dbbds"].ToString();
                        txtfjsrs.Text = dr["dbfjss"].ToString();
                        txtcxrs.Text = dr["cjbjs"].ToString();
                        txttyrs.Text = dr["tys"].ToString();
                        txtbtyrs.Text = dr["fds"].ToString();
                       								txtqqrs.Text = dr["qqs"].ToString();
                        txtqt.Text = dr["dbqts"].ToString();
								
                        // Each item whose value equals dbcj is marked selected; an empty or
                        // unknown dbcj selects nothing, so the list shows its default.
                        for (int i = 0; i < drpdbcj.Items.Count; i++)
                        {
                            if (drpdbcj.Items[i].Value == dr["dbcj"].ToString()) { drpdbcj.Items[i].Selected = true; }
                        }

                        // A dbwyhbh of "1" disables the grid and hides columns 11 and 12. Those
                        // columns are found by position in the markup's column list, so inserting
                        // or moving columns there changes which ones get hidden.
                        if (dr["dbwyhbh"].ToString() == "1")
                        {
                            lblstatus.Text = "该信息己提交分委会，不可以修改";
                            dgData.Enabled = false;
                            dgData.Columns[11].Visible = false;
                            dgData.Columns[12].Visible = false;
                        }
                        else { lblstatus.Text = "请审核答辩讨论结果信息，确定无误后，提交通过,通过后不可以修改"; }
                       
						
					}
					// Only the three listed exit values change the link; any other value, or none,
					// leaves the NavigateUrl from the markup.
					if (Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["exit"],"").ToString()=="xls") 
						cmdexit.NavigateUrl="../Degree/DefenseResultsPage.aspx";
					if (Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["exit"],"").ToString()=="zyxws") 
						cmdexit.NavigateUrl="../Degree/zyxws_dbtljgsh.aspx";
					 if (Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["exit"],"").ToString()=="tdxls") 
						cmdexit.NavigateUrl="../Degree/ThesisDefenseResultReview.aspx";
                    //加载答辩委员会
                    s = "";
                    // A SELECT made only of scalar subqueries returns exactly one row, so a bh
                    // with no members gives five zeros rather than no row. Example: two members
                    // with zw '1' and one with zw '3' give zgrs 2, fgrs 0, qtrs 1.
                    s = "select (select count(*) from by_dbwyhxx where zw='1' and bh=@bh) zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh=@bh) fgrs,";
                    s = s + "(select count(*) from by_dbwyhxx where zw='3'  and bh=@bh) qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh=@bh) bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh=@bh) sds";
                    DataSet ds;
                    ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, s, new SqlParameter[] { new SqlParameter("@bh", lblxh.Text) });
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                      
                        // The zw counts go to txtjsrs, txtfjsrs and txtqt, the dslb '2' count to
                        // txtbdrs and the dslb '1' count to txtqzsd.
                        txtjsrs.Text = ds.Tables[0].Rows[0]["zgrs"].ToString();
                        txtfjsrs.Text = ds.Tables[0].Rows[0]["fgrs"].ToString();
                        txtbdrs.Text = ds.Tables[0].Rows[0]["bds"].ToString();
                        txtqt.Text = ds.Tables[0].Rows[0]["qtrs"].ToString();
						txtqzsd.Text = ds.Tables[0].Rows[0]["sds"].ToString();
                    }
                    
				
								
				}
				// Runs on each first load, with or without an id; on postbacks only the grid
				// handlers call BindData.
				BindData();
			}		
		}
		
		//绑定明细列表
		private void BindData()
		{
			// The CASE columns add display text beside the raw codes: sfzx1 is 是 for '1' and 否 for
			// anything else, while zw1 and dslb1 are NULL for codes outside '1' to '3'.
			dgData.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select *,case sfzx when '1' then '是' else '否' end sfzx1,case zw when '1' then '正高' when '2' then '副高' when '3' then '其他' end zw1,case dslb when '1' then '硕导' when '2' then '博导' when '3' then '其他' end dslb1" +
                " from by_dbwyhxx where bh=@bh", new SqlParameter[] { new SqlParameter("@bh", lblxh.Text) }).Tables[0].DefaultView;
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 leaves edit mode, and the rebind is needed because the new EditItemIndex
			// only shows once the grid is bound again.
			dgData.EditItemIndex=-1;
			BindData();
		}
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			// After rebinding with the new edit index, the loop copies the stored codes from the
			// labels into the editable controls; items lacking either control of a pair are
			// skipped by the null checks.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
			foreach(DataGridItem itm in dgData.Items)
			{
				System.Web.UI.WebControls.CheckBox chk ;
				System.Web.UI.WebControls.Label lblzx ;
				chk=(System.Web.UI.WebControls.CheckBox)itm.FindControl("chksfzx1");
				lblzx=(System.Web.UI.WebControls.Label)itm.FindControl("lblzx");
				if (chk!=null && lblzx!=null)
				{
					// The box is ticked only when the label's trimmed text is exactly "1".
					chk.Checked=(lblzx.Text.Trim()=="1");
					
				}
				DropDownList dro ;
				System.Web.UI.WebControls.Label lblro ; 
				dro=(DropDownList)itm.FindControl("drozw1");
				lblro=(System.Web.UI.WebControls.Label)itm.FindControl("lblzw");
				if (dro!=null && lblro!=null)
				{
					// The first option whose value equals the trimmed label text is selected; no
					// match leaves the list's default choice.
					for (int i=0;i<dro.Items.Count;i++)
					{
						if (dro.Items[i].Value==lblro.Text.Trim()) 
						{
							dro.Items[i].Selected=true;
							break;
						}
					}
				}
				
				//===========硕博==============
				DropDownList sb ;
				System.Web.UI.WebControls.Label lblzx1;
				sb=(DropDownList)itm.FindControl("drpdslb1");
				lblzx1=(System.Web.UI.WebControls.Label)itm.FindControl("lbldslb");
				if (sb!=null && lblzx1!=null)
				{
					// Same matching as for zw, done against the dslb label.
					for (int i=0;i<sb.Items.Count;i++)
					{
						if (sb.Items[i].Value==lblzx1.Text.Trim()) 
						{
							sb.Items[i].Selected=true;
							break;
						}
					}
				}
				
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.by_dbwyhxxDetails dbwy=new LogicLayer.by_dbwyhxxDetails();

			TextBox c1,c2,c5,c6;
			DropDownList drozw,drpdslb ;
			System.Web.UI.WebControls.CheckBox c4 ;
			
			// With a row in edit mode the command updates that row and reads the controls whose
			// IDs end in 1; with none in edit mode it adds a new member from the controls without
			// that suffix.
			if (dgData.EditItemIndex >= 0)
			{
				// An item index outside the bound rows ends the handler before anything is read or
				// written.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) return;

				//取出用户输入信息
				c1=(TextBox)e.Item.FindControl("txtmc1");
				drozw=(DropDownList)e.Item.FindControl("drozw1");
				drpdslb =(DropDownList)e.Item.FindControl("drpdslb1");
				c2=(TextBox)e.Item.FindControl("txtlxdh1");
                c5 = (TextBox)e.Item.FindControl("txtgzdw1");
                c4 = (System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chksfzx1");
				c6=(TextBox)e.Item.FindControl("txtbz1");
				// Only updates set dbwy.xh, taken from the row's DataKeys entry.
				dbwy.xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
			
				c1=(TextBox)e.Item.FindControl("txtmc");
				drozw=(DropDownList)e.Item.FindControl("drozw");
				drpdslb =(DropDownList)e.Item.FindControl("drpdslb");
				c2=(TextBox)e.Item.FindControl("txtlxdh");
				c5=(TextBox)e.Item.FindControl("txtgzdw");
				c4=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chksfzx");
				c6=(TextBox)e.Item.FindControl("txtbz");
				
			}

		
			//检查用户输入信息
			if (c1.Text.Trim().Equals("")) { Response.Write("<script language=javascript>alert('请输入姓名!');</script>"); return; }
			// A blank name, phone or workplace stops here with a browser alert, before any
			// database write.
			if (c2.Text.Trim().Equals("")) { Response.Write("<script language=javascript>alert('请输入成员联系电话!');</script>"); return; }
			if (c5.Text.Trim().Equals("")) {  Response.Write("<script language=javascript>alert('请输入成员工作单位!');</script>"); return; }

			// bh, mc and ssyx come from the page's labels, not from the grid row, so each member
			// is tied to the record loaded on first load.
			dbwy.bh=lblxh.Text;
			dbwy.mc=lblxm.Text;
			dbwy.zcry=c1.Text;
			dbwy.zw=drozw.SelectedValue;
			dbwy.lxdh=c2.Text;
			dbwy.gzdw=c5.Text;
			dbwy.ssyx=lblyx1.Text;
			dbwy.bz=c6.Text;
			dbwy.dslb =drpdslb.SelectedValue;
            // Checking the box clears sfzx on every row with this bh before the saved row is given
            // '1'; an unchecked save leaves the other rows untouched.
            if (c4.Checked)
            {
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update by_dbwyhxx set sfzx='0' where bh=@bh", new SqlParameter[] { new SqlParameter("@bh", lblxh.Text) });
            }
			dbwy.sfzx=(c4.Checked==true)?"1":"0";
			if (this.dgData.EditItemIndex >=0)
			{
				LogicLayer.by_dbwyhxx by_dbwyhxx=new LogicLayer.by_dbwyhxx();

				by_dbwyhxx.Update(dbwy);
			}
			else 
			{
				LogicLayer.by_dbwyhxx dbwyhxx=new LogicLayer.by_dbwyhxx();

				dbwyhxx.Add(dbwy);
			}
            // Counts are recomputed after the write so the five boxes include the member just
            // added or changed; same query and box mapping as on first load.
            string s = "";
            s = "select (select count(*) from by_dbwyhxx where zw='1' and bh=@bh) zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh=@bh) fgrs,";
            s = s + "(select count(*) from by_dbwyhxx where zw='3'  and bh=@bh) qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh=@bh) bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh=@bh) sds";
            DataSet ds;
            ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, s, new SqlParameter[] { new SqlParameter("@bh", lblxh.Text) });
            if (ds.Tables[0].Rows.Count > 0)
            {
              
                txtjsrs.Text = ds.Tables[0].Rows[0]["zgrs"].ToString();
                txtfjsrs.Text = ds.Tables[0].Rows[0]["fgrs"].ToString();
                txtbdrs.Text = ds.Tables[0].Rows[0]["bds"].ToString();
                txtqt.Text = ds.Tables[0].Rows[0]["qtrs"].ToString();
				txtqzsd.Text = ds.Tables[0].Rows[0]["sds"].ToString();
            }
			// Leaving edit mode before the rebind shows the saved row read-only.
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from DataKeys by the clicked row's index. The count boxes are not
			// recomputed here, so they keep their values until the next save or first load.
			string dbwybh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			LogicLayer.by_dbwyhxx dbwyhxx=new LogicLayer.by_dbwyhxx();

			dbwyhxx.Delete(dbwybh);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            //绑定鼠标滑过变色
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

			System.Web.UI.WebControls.Label lblsf ;
			lblsf=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblsfzx");
			if (lblsf!=null)
			{
				// sfzx "1" becomes 是 and any other text becomes 否.
				lblsf.Text=(lblsf.Text=="1")?"是":"否";
			}
			
			System.Web.UI.WebControls.Label lblzw ;
			lblzw=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblzw");
			if (Nsoft.Common.PageBase.ts.IsNull(lblzw ,"").ToString() !="")
			{
				// The three checks run in turn on the same text; once a code is replaced the later
				// checks no longer match, and codes other than '1' to '3' stay as they are.
				if (lblzw.Text=="1") lblzw.Text="正高";
				if (lblzw.Text=="2") lblzw.Text="副高";
				if (lblzw.Text=="3") lblzw.Text="其他";
				
			}
			//============硕博================
			Label lblds;
			lblds=(Label)e.Item.FindControl("lbldslb");
			if (Nsoft.Common.PageBase.ts.IsNull(lblds,"").ToString() !="")
			{
				if (lblds.Text=="1") lblds.Text="硕导";
				if (lblds.Text=="2") lblds.Text="博导";
				if (lblds.Text=="3") lblds.Text="其他";
				
			}
			
			//绑定删除
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			// When the confirm box is cancelled it returns false, which stops the postback, so
			// DeleteCommand is not raised.
			if (lb!=null) lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		
		}
}
}
