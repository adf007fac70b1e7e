/*
 * Edits one record from the xj table, with its related rows in xj_tkxxb and xj_dblwxxb, and lists
 * the xw_lwcg rows for the same xh in a paged, sortable grid. On first load, BindDrop fills the
 * lookup lists and PageEnable applies the "Action" query value. The "xh" query value then decides
 * between editing an existing record, where fields are filled from the database and the extra rows
 * are shown, and adding a new one, where those rows are hidden. cmdAdd_Click checks the input,
 * passes an xjDetails to Student2 to update or add, and then rewrites the xj_tkxxb row. The grid's
 * page index and sort expression are kept in Session["page"] and Session["xsfblwdj"], and BindData
 * reads both on every rebind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GmisData;
using LogicLayer;
using Nsoft.Common;
using Infragistics.WebUI.WebDataInput;

namespace Gmis.StudentRecords
{
	public class tdxlsjbxx : PageBase
	{
		protected Label lbltitle;
		/// <summary>
		/// Saves the form through cmdAdd_Click; PageEnable hides it when Action is "view", so that
		/// mode cannot write.
		/// </summary>
		protected LinkButton cmdAdd;
		protected TextBox txtxm;
		protected DropDownList drpyx;
		protected DropDownList drpzy;
		protected DropDownList drpxb;
		protected TextBox txtsfzh;
		protected TextBox txtjg;
		protected DropDownList drpzzmm;
		protected DropDownList drpmz;
		protected TextBox txtjtdz;
		protected TextBox txtyzbm;
		protected DropDownList drpwhcd;
		protected TextBox txtgzdw;
		protected TextBox txtybyyx;
		protected TextBox txtybyrq;
		protected TextBox txthxszy;
		protected TextBox txttkwyyz;
		/// <summary>
		/// Filled from the "xh" query value and disabled when editing, so the key of an existing
		/// record cannot be changed here; in add mode the typed value becomes the new key.
		/// </summary>
		protected TextBox txtxh;
		protected DropDownList drpds;
		protected TextBox txttkzshm;
		protected TextBox txtzhksmc;
		protected TextBox txtzhzshm;
		protected TextBox txtbz1;
		protected DropDownList drphdxw;
		protected TextBox txtlwtm;
		protected TextBox txtlwztc;
		protected TextBox ksrq;
		protected TextBox jzrq;
		protected TextBox dbrq;
		protected TextBox txtlwzy;
		protected Label lblNum;
		/// <summary>
		/// Shows the rows BuildSQL returns; paging and sorting go through the PageIndexChanged and
		/// SortCommand handlers, which store state in Session before rebinding.
		/// </summary>
		protected DataGrid dgData;
		protected WebDateTimeEdit txtcsrq;
		protected WebDateTimeEdit drprxrq;
		protected WebDateTimeEdit drptkwysj;
		protected WebDateTimeEdit drpzhkssj;
		protected DropDownList drpcj;
		protected DropDownList drpzhkscj;
		protected DropDownList drpxslb;
		/// <summary>
		/// Must parse as an Int32 before cmdAdd_Click saves anything.
		/// </summary>
		protected TextBox txtnj;
		protected DropDownList drpxwlx;
		protected RadioButton rdozx;
		protected RadioButton rdocd;
		protected RequiredFieldValidator RequiredFieldValidator6;
		protected ValidationSummary valSum;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected RequiredFieldValidator RequiredFieldValidator3;
		protected RequiredFieldValidator RequiredFieldValidator4;
		/// <summary>
		/// These rows and Table1 are shown only when a record is being edited and hidden in add
		/// mode.
		/// </summary>
		protected HtmlTableRow tr1;
		protected HtmlTableRow tr2;
		protected HtmlTableRow tr4;
		protected HtmlTableRow tr6;
		protected HtmlTableRow tr5;
		protected HtmlTableRow tr3;
		protected HtmlTableRow tr7;
		protected HtmlTableRow tr8;
		protected HtmlTableRow tr9;
		protected HtmlTableRow tr10;
		protected HtmlTableRow tr11;
		protected HtmlTableRow tr12;
		protected HtmlTable Table1;
		protected LinkButton lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				// Runs after BindDrop, so the lookup lists are already filled when a view request
				// disables them.
				PageEnable(ts.IsNull(Request.QueryString["Action"],"").ToString());
				txtxh.Text =ts.IsNull(Request.QueryString["xh"],"").ToString();
				// A non-empty xh means edit mode: the record is loaded and every dropdown is set
				// to match it. An empty xh means add mode with the extra rows hidden.
				if (txtxh.Text!="")
				{
					tr1.Visible=true;tr2.Visible=true;tr3.Visible=true;
					tr4.Visible=true;tr5.Visible=true;tr6.Visible=true;
					tr7.Visible=true;tr8.Visible=true;tr9.Visible=true;
					tr10.Visible=true;tr11.Visible=true;tr12.Visible=true;
					Table1.Visible=true;
					txtxh.Enabled=false;
					// Style 120 in convert gives 'yyyy-mm-dd hh:mi:ss', and varchar(10) keeps only
					// the date part, so csrq and ybyrq come back as plain yyyy-mm-dd text.
					string sql="select xh,xm,sfzh,jg,jtdz,yxsh,zydm,dsbh,xb," +
						"convert(varchar(10),csrq,120) csrq,zzmmm,mzm,jtdqm yb,whcdm,gzdw,ybyyx," +
						"convert(varchar(10),ybyrq,120) ybyrq,hxszy,rxqxwm,bz,status,xsfl,nj,xslb,rxrq,xwlx " +
						"from xj where xh=@xh";
					DataTable dt = new DataTable();
					dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql,
						new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
					txtxh.Text =dt.Rows[0]["xh"].ToString();
					txtxm.Text=dt.Rows[0]["xm"].ToString();
					int i;
					// Each list is first passed to PageCtrl.ClearDrpSelect, then the loop marks
					// the item whose value equals the stored code. If no value matches, no item is
					// marked by the loop.
					PageCtrl.ClearDrpSelect(drpyx);
					for(i=0;i<drpyx.Items.Count;i++)
						if(drpyx.Items[i].Value ==ts.IsNull(dt.Rows[0]["yxsh"],"").ToString())
							drpyx.Items[i].Selected =true;

					// The majors and tutors are bound again with the department just selected from
					// the record. BindDrop first bound them with whatever drpyx held before any
					// record was applied. This rebind adds no blank leading item.
					drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, 
						"select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh=@xsbh)",
						new SqlParameter("@xsbh", drpyx.SelectedValue));
					drpzy.DataTextField ="zymc";
					drpzy.DataValueField ="zydm";
					drpzy.DataBind();
					drpds.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dsbh,dsbh+' '+dsxm as dsxm from xk_dsxx where yxsh=@yxsh order by dsxm",
						new SqlParameter("@yxsh", drpyx.SelectedValue));
					drpds.DataTextField ="dsxm";
					drpds.DataValueField ="dsbh";
					drpds.DataBind();

					// This has to follow the rebind above; otherwise the stored major would be
					// searched for in the list for the wrong department.
					PageCtrl.ClearDrpSelect(drpzy);
					for(i=0;i<drpzy.Items.Count;i++)
						if(drpzy.Items[i].Value ==ts.IsNull(dt.Rows[0]["zydm"],"").ToString())
							drpzy.Items[i].Selected =true;

					PageCtrl.ClearDrpSelect(drpxb);
					// Only two outcomes exist: a match with the first item selects it, and any
					// other stored value, including an empty one, selects the second item.
					if(drpxb.Items[0].Value ==ts.IsNull(dt.Rows[0]["xb"],"").ToString())
						drpxb.Items[0].Selected =true;
					else
						drpxb.Items[1].Selected =true;
					txtcsrq.Text =dt.Rows[0]["csrq"].ToString();
					txtsfzh.Text =dt.Rows[0]["sfzh"].ToString();
					txtjg.Text =dt.Rows[0]["jg"].ToString();
					
					PageCtrl.ClearDrpSelect(drpzzmm);
					for(i=0;i<drpzzmm.Items.Count;i++)
						if(drpzzmm.Items[i].Value ==dt.Rows[0]["zzmmm"].ToString())
							drpzzmm.Items[i].Selected =true;
					
					PageCtrl.ClearDrpSelect(drpmz);
					for(i=0;i<drpmz.Items.Count;i++)
						if(drpmz.Items[i].Value ==dt.Rows[0]["mzm"].ToString())
							drpmz.Items[i].Selected =true;

					PageCtrl.ClearDrpSelect(drpds);
					for(i=0;i<drpds.Items.Count;i++)
						if(drpds.Items[i].Value ==dt.Rows[0]["dsbh"].ToString())
							drpds.Items[i].Selected =true;
						
					txtgzdw.Text =dt.Rows[0]["gzdw"].ToString();
					txtjtdz.Text =dt.Rows[0]["jtdz"].ToString();
					txtyzbm.Text =dt.Rows[0]["yb"].ToString();
					txtybyyx.Text=dt.Rows[0]["ybyyx"].ToString();
					txtybyrq.Text=dt.Rows[0]["ybyrq"].ToString();
					txthxszy.Text=dt.Rows[0]["hxszy"].ToString();
					
					PageCtrl.ClearDrpSelect(drpwhcd);
					for(i=0;i<drpwhcd.Items.Count;i++)
						if(drpwhcd.Items[i].Value ==dt.Rows[0]["whcdm"].ToString())
							drpwhcd.Items[i].Selected =true;

					PageCtrl.ClearDrpSelect(drphdxw);
					for(i=0;i<drphdxw.Items.Count;i++)
						if(drphdxw.Items[i].Value ==dt.Rows[0]["rxqxwm"].ToString())
							drphdxw.Items[i].Selected =true;

					// Status "1" checks rdozx and any other value checks rdocd; cmdAdd_Click
					// writes back "1" or "2" to match.
					if(dt.Rows[0]["status"].ToString()=="1")
						rdozx.Checked =true;
					else
						rdocd.Checked =true;

					PageCtrl.ClearDrpSelect(drpxslb);
					for(i=0;i<drpxslb.Items.Count;i++)
						if(drpxslb.Items[i].Value ==dt.Rows[0]["xslb"].ToString())
							drpxslb.Items[i].Selected =true;

					txtnj.Text =dt.Rows[0]["nj"].ToString();
					drprxrq.Text =dt.Rows[0]["rxrq"].ToString();

					PageCtrl.ClearDrpSelect(drpxwlx);
					for(i=0;i<drpxwlx.Items.Count;i++)
						if(drpxwlx.Items[i].Value ==dt.Rows[0]["xwlx"].ToString())
							drpxwlx.Items[i].Selected =true;




					//体况信息
					DataTable dt1 = new DataTable();
					dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj_tkxxb where xh=@xh",
						new SqlParameter("@xh", Request.QueryString["xh"])).Tables[0];
					// The body-condition section is filled only when a row exists; otherwise its
					// controls keep their defaults.
					if (dt1.Rows.Count >0)
					{
						txttkwyyz.Text =dt1.Rows[0]["tkwymc"].ToString();
						// Only the exact text "合格" selects index 0; any other stored text,
						// including empty, selects index 1.
						if(dt1.Rows[0]["tkwycj"].ToString()=="合格")
							drpcj.SelectedIndex =0;
						else
							drpcj.SelectedIndex=1;
						// A blank or whitespace-only date stays empty; otherwise the stored value
						// is parsed and reformatted as yyyy-MM-dd for the date editor.
						drptkwysj.Text =dt1.Rows[0]["tkwyrq"].ToString().Trim()=="" ? "" : DateTime.Parse(dt1.Rows[0]["tkwyrq"].ToString()).ToString("yyyy-MM-dd");
						txttkzshm.Text =dt1.Rows[0]["tkwyzh"].ToString();
						txtzhksmc.Text =dt1.Rows[0]["zhksmc"].ToString();
						if(dt1.Rows[0]["zhkscj"].ToString()=="合格")
							drpzhkscj.SelectedIndex=0;
						else
							drpzhkscj.SelectedIndex=1;
						drpzhkssj.Text =dt1.Rows[0]["zhksrq"].ToString().Trim()=="" ? "" : DateTime.Parse(dt1.Rows[0]["zhksrq"].ToString()).ToString("yyyy-MM-dd");
						txtzhzshm.Text =dt1.Rows[0]["zhkshgzh"].ToString();
						txtbz1.Text =dt1.Rows[0]["bz"].ToString();
					}

					//读论文信息表
					string sql1="select lwtm,lwztc,convert(varchar(10),lwksrq,120) lwksrq,convert(varchar(10),lwjsrq,120) lwjsrq,";
					sql1=sql1 + "convert(varchar(10),lwdbrq,120) lwdbrq,lwzy" +
						" from xj_dblwxxb where xh=@xh";
					DataTable dtlw=new DataTable();
					dtlw=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql1,
						new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
					// Thesis fields are filled only when a row exists for this xh. Their dates use
					// the same style-120 trimming as the main query.
					if(dtlw.Rows.Count>0)
					{
						txtlwtm.Text=dtlw.Rows[0]["lwtm"].ToString();
						txtlwztc.Text = dtlw.Rows[0]["lwztc"].ToString();
						ksrq.Text=dtlw.Rows[0]["lwksrq"].ToString();
						jzrq.Text=dtlw.Rows[0]["lwjsrq"].ToString();
						dbrq.Text=dtlw.Rows[0]["lwdbrq"].ToString();
						txtlwzy.Text =dtlw.Rows[0]["lwzy"].ToString();
					}

					BindData();
				}
				else
				{
					tr1.Visible=false;tr2.Visible=false;tr3.Visible=false;tr4.Visible=false;
					tr5.Visible=false;tr6.Visible=false;tr7.Visible=false;tr8.Visible=false;
					tr9.Visible=false;tr10.Visible=false;tr11.Visible=false;tr12.Visible=false;
					Table1.Visible =false;
					// In add mode the grid is still bound. The query uses the empty xh value, so
					// only rows whose xh equals that value appear.
					BindData();
				}
			}
		}

		
		//绑定数据
		private void BindData()
		{
			DataView myView;
			// BuildSQL declares an @xh placeholder, and the matching parameter is supplied here
			// from the query string.
			myView =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(),
				new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0].DefaultView; 
			// The count covers every row returned, not just the rows on the current grid page.
			lblNum.Text="(共:" + myView.Table.Rows.Count.ToString() + "条记录)";
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// The stored sort text is applied directly to the view; an empty string leaves the
			// rows in query order.
			myView.Sort=ts.IsNull(Session["xsfblwdj"],"").ToString();
			dgData.PageSize =int.Parse(sPageSmallSize);
			dgData.DataSource =myView;
			// If binding fails, for example when the stored page index is past the last page of a
			// smaller result, the grid falls back to the last page. A saved index of 5 with only 3
			// pages becomes index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			string strSql= "select id,LWMC,KWM,KWJH,FBNH,FBQH,ZZPM,KSYS,JSYS," +
				"FBNB=(select fblb from DM_LWFBLB where xw_lwcg.FBNB=DM_LWFBLB.fblbm)," +
				"SLQK=(select slqk from DM_LWSLQK where xw_lwcg.SLQK=DM_LWSLQK.slqkm),fbqk,BZ " +
				"from xw_lwcg where xh=@xh";
			return strSql;
		}


		/// <summary>
		/// Only the value "view" has any effect. It disables the personal and body-condition
		/// controls and hides cmdAdd, while the xh, grade, category and thesis controls stay
		/// untouched.
		/// </summary>
		private void PageEnable(string status)
		{
			if (status =="view")
			{
				txtxm.Enabled =false; drpyx.Enabled =false;drpzy.Enabled =false;
				drpxb.Enabled =false;txtcsrq.Enabled =false;txtsfzh.Enabled =false;
				txtjg.Enabled =false;drpzzmm.Enabled =false;drpmz.Enabled =false;
				drpds.Enabled =false;txtgzdw.Enabled =false;txtjtdz.Enabled =false;
				txtyzbm.Enabled =false;txtybyyx.Enabled =false;txtybyrq.Enabled =false;
				txthxszy.Enabled =false;drpwhcd.Enabled =false;drphdxw.Enabled =false;
				
				txttkwyyz.Enabled=false;drpcj.Enabled =false;drptkwysj.Enabled =false;
				txttkzshm.Enabled =false;txtzhksmc.Enabled =false;drpzhkscj.Enabled =false;
				drpzhkssj.Enabled =false;txtzhzshm.Enabled =false;txtbz1.Enabled =false;

				cmdAdd.Visible =false;
			}
		}

	
		//绑定下拉框
		private void BindDrop()
		{
			// The department list gets a placeholder with an empty value at index 0; the dependent
			// lists below read drpyx.SelectedValue as it stands at this point.
			drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsmc from py_xs");
			drpyx.DataTextField ="xsmc";
			drpyx.DataValueField ="xsbh";
			drpyx.DataBind();
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, 
				"select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh=@xsbh)",
				new SqlParameter("@xsbh", drpyx.SelectedValue));
			drpzy.DataTextField ="zymc";
			drpzy.DataValueField ="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));

			drpzzmm.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
			drpzzmm.DataTextField="zzmm";
			drpzzmm.DataValueField="zzmmm";
			drpzzmm.DataBind();
			// A blank first item lets these lookups start with no code selected.
			drpzzmm.Items.Insert(0,new ListItem("",""));

			drpmz.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_mz order by mzm").Tables[0].DefaultView;
			drpmz.DataTextField="mz";
			drpmz.DataValueField="mzm";
			drpmz.DataBind();
			drpmz.Items.Insert(0,new ListItem("",""));
	
			drpwhcd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select whcd,whcdm from dm_whcd");
			drpwhcd.DataTextField ="whcd";
			drpwhcd.DataValueField ="whcdm";
			drpwhcd.DataBind();
			drpwhcd.Items.Insert(0,new ListItem("",""));

			drpds.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dsbh,dsbh+' '+dsxm dsxm from xk_dsxx where yxsh=@yxsh order by dsxm",
				new SqlParameter("@yxsh", drpyx.SelectedValue));
			drpds.DataTextField="dsxm";
			drpds.DataValueField="dsbh";
			drpds.DataBind();
			drpds.Items.Insert(0,new ListItem("",""));

			//入学前学位
			drphdxw.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zgxw").Tables[0].DefaultView;
			drphdxw.DataTextField="xw";
			drphdxw.DataValueField="xwm";
			drphdxw.DataBind();
			drphdxw.Items.Insert(0,new ListItem("",""));
			// Preselects a fixed position in the degree list, counted after the blank item
			// inserted just above; Page_Load overrides it when a record is loaded.
			drphdxw.SelectedIndex =4;

			// The category and degree-type lists use the same left(xsfl,1)='3' filter, so the
			// degree types offered match the categories offered.
			drpxslb.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xslbm,xslb from dm_xslb where left(xsfl,1)='3'");
			drpxslb.DataTextField = "xslb";
			drpxslb.DataValueField = "xslbm";
			drpxslb.DataBind();

			drpxwlx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, 
				"select xwlxm,xwlx from dm_xwlx where xwlxm in(select xwlx from dm_xslb where left(xsfl,1)='3')");
			drpxwlx.DataTextField ="xwlx";
			drpxwlx.DataValueField="xwlxm";
			drpxwlx.DataBind();


		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and control event handlers
			// are attached before the page lifecycle raises them.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			string returnPage = ts.IsNull(Request.QueryString["returnPage"],"").ToString();
			// The redirect is followed only when a returnPage is given and IsLocalUrl accepts it;
			// otherwise a script closes the browser window.
			if (returnPage!="" && IsLocalUrl(returnPage))
				Response.Redirect(returnPage);
			else
				Response.Write("<script>window.close();</script>");
		}

		private bool IsLocalUrl(string url)
		{
			// The checks run in order: any control character rejects the value, then leading "//",
			// "/\" or "\" rejects it, because browsers can read those as pointing to another host.
			// Last, the text must parse as a relative URI, so an absolute form with a scheme such
			// as http: fails.
			string u = url.Trim();
			foreach (char c in u)
				if (char.IsControl(c))
					return false;
			if (u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
				return false;
			Uri parsed;
			return Uri.TryCreate(u, UriKind.Relative, out parsed);
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//判断学号是否重复
			if (ts.IsNull(Request.QueryString["xh"],"").ToString()=="" && SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(xh) from xj where xh=@xh",
				new SqlParameter("@xh", txtxh.Text.Trim())).ToString()!="0")
				PageCtrl.ShowMessage(this,"该学号已存在");
			else
			{
				int myxh;
				try
				{
					// The grade text only needs to convert to an integer; a failure stops the save
					// before anything is written.
					myxh =Convert.ToInt32(txtnj.Text);
				}
				catch
				{
					PageCtrl.ShowMessage(this, "请输入合法的年级!");
					return;
				}
			
				xjDetails myDetails = new xjDetails();
				// Only the GetDetails call is conditional. All the assignments below run in both
				// modes, filling either the fetched record or a fresh xjDetails.
				if (ts.IsNull(Request.QueryString["xh"],"").ToString()!="") 
					myDetails=new Student2().GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());
					myDetails.xh =txtxh.Text;
					myDetails.xm =txtxm.Text;
					myDetails.yxsh =drpyx.SelectedValue;
					// The major and tutor are assigned only when a non-empty value is chosen, so
					// in edit mode an unselected list keeps the stored value from GetDetails.
					if(ts.IsNull(drpzy.SelectedValue,"").ToString()!="")
						myDetails.zydm =drpzy.SelectedValue;
					myDetails.xb=drpxb.SelectedValue;
					myDetails.csrq =txtcsrq.Text;
					myDetails.sfzh =txtsfzh.Text;
					myDetails.jg =txtjg.Text;
					myDetails.zzmmm =drpzzmm.SelectedValue;
					myDetails.mzm =drpmz.SelectedValue;
					if (drpds.SelectedValue!="")
						myDetails.dsbh =drpds.SelectedValue;
					myDetails.gzdw =txtgzdw.Text;
					myDetails.jtdz =txtjtdz.Text;
					myDetails.jtdqm =txtyzbm.Text;
					myDetails.ybyyx =txtybyyx.Text;
					myDetails.ybyrq =txtybyrq.Text;
					myDetails.hxszy =txthxszy.Text;
					myDetails.whcdm =drpwhcd.SelectedValue;
					myDetails.rxqxwm =drphdxw.SelectedValue;
					if(rdozx.Checked)
						myDetails.status ="1";
					else
						myDetails.status ="2";
					myDetails.xslb =drpxslb.SelectedValue;
					// xsfl is not entered on the form; it is read from dm_xslb for the chosen
					// category code.
					myDetails.xsfl =ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from dm_xslb where xslbm=@xslbm",
						new SqlParameter("@xslbm", drpxslb.SelectedValue)),"").ToString();
					myDetails.nj =txtnj.Text;
					myDetails.rxrq =drprxrq.Text;
					myDetails.xwlx =drpxwlx.SelectedValue;
					try
					{
					// The password is the birth date formatted as eight digits, year, month and
					// day. An unparseable date aborts with a message before Update or Add runs.
					myDetails.passwd =Convert.ToDateTime(txtcsrq.Text).ToString("yyyyMMdd");
					}
					catch
					{
						PageCtrl.ShowMessage(this, "请输入正确的出生日期!");
						return;
					}
				if (ts.IsNull(Request.QueryString["xh"],"").ToString()!="")
					new Student2().Update(myDetails);
				else
					new Student2().Add(myDetails);
			
			
				//学生体况信息
				string sql="";
				string tkxh;
				// In edit mode the query-string key is used and in add mode the typed key, so the
				// body-condition row always follows the saved xj record.
				if(ts.IsNull(Request.QueryString["xh"],"").ToString()!="")
					tkxh=ts.IsNull(Request.QueryString["xh"],"").ToString();
				else
					tkxh=txtxh.Text;
				// Delete then insert in one batch replaces any earlier row for this xh. The insert
				// uses a select with no column list, so the parameter order must match the table's
				// column order.
				sql="delete  from xj_tkxxb where xh=@xh";
				sql=sql + " insert into xj_tkxxb select @xh,@tkwyyz,";
				sql=sql + "@cj,@tkwysj,@tkzshm,@zhksmc,@zhkssj,@zhkscj,";
				sql=sql + "@zhzshm,@bz1";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
					new SqlParameter("@xh", tkxh),
					new SqlParameter("@tkwyyz", txttkwyyz.Text),
					new SqlParameter("@cj", drpcj.SelectedValue),
					new SqlParameter("@tkwysj", drptkwysj.Text ?? ""),
					new SqlParameter("@tkzshm", txttkzshm.Text),
					new SqlParameter("@zhksmc", txtzhksmc.Text),
					new SqlParameter("@zhkssj", drpzhkssj.Text ?? ""),
					new SqlParameter("@zhkscj", drpzhkscj.SelectedValue),
					new SqlParameter("@zhzshm", txtzhzshm.Text),
					new SqlParameter("@bz1", txtbz1.Text));
				// Runs only after both writes succeed; an exception from either stops the
				// redirect.
				Response.Redirect("tdxlslist.aspx");

			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding because BindData reads the page from
			// Session, not from the event.
			Session["page"] =e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends " desc". A third click compares "X desc" with
			// "X", finds no match, and goes back to ascending "X".
			if (ts.IsNull(Session["xsfblwdj"],"").ToString()==e.SortExpression)
				Session["xsfblwdj"]=e.SortExpression + " desc";
			else
				Session["xsfblwdj"]=e.SortExpression;
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors and tutors depend on the department, so both are bound again here. Only the
			// tutor list gets a blank first item.
			drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, 
				"select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh=@xsbh)",
				new SqlParameter("@xsbh", drpyx.SelectedValue));
			drpzy.DataTextField ="zymc";
			drpzy.DataValueField ="zydm";
			drpzy.DataBind();

			drpds.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dsbh,dsbh+' '+dsxm dsxm from xk_dsxx where yxsh=@yxsh order by dsxm",
				new SqlParameter("@yxsh", drpyx.SelectedValue));
			drpds.DataTextField="dsxm";
			drpds.DataValueField="dsbh";
			drpds.DataBind();
			drpds.Items.Insert(0,new ListItem("",""));
		}


	}
}
