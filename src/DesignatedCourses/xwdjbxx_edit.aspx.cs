/*
 * Edits or inserts one row of xwdxx_jbxx through a form page. On first load it fills the four
 * lookup lists. When the query string carries an id, it then reads that row into the controls,
 * rebuilding the drpyjxk list from the loaded drpxkml value before selecting from it. When
 * syspara.xxdm equals 10340 and the logged-in user is in group 'js', saving is hidden and the
 * inputs are disabled. cmdAdd_Click builds an INSERT or an UPDATE from the controls, depending on
 * whether an id is present, runs it and redirects to DegreePointInfoPage.aspx. Changing the
 * category reloads the first-level list, and picking a first-level item copies its code into
 * txtyjxkdm.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// 学位点基本信息修改
	/// </summary>
	public class xwdjbxx_edit : PageBase
	{
		#region 窗体变量
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.TextBox txtxwxf;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton linkPrv;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName2;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
		protected System.Web.UI.WebControls.TextBox txtxkfzr;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName3;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtxlxw;
		protected System.Web.UI.WebControls.TextBox txtzc;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtys;
		protected System.Web.UI.WebControls.TextBox txtbd;
		protected System.Web.UI.WebControls.TextBox txtfxfzr;
		protected System.Web.UI.WebControls.TextBox txtxkzjz;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbkrq;
		protected System.Web.UI.WebControls.TextBox txtjfly;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.TextBox txtjbr;
		protected System.Web.UI.WebControls.DropDownList drpzdxk;
		protected System.Web.UI.WebControls.TextBox txtdwjf;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpxkml;
		protected System.Web.UI.WebControls.DropDownList drplb;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtpzsj;
		protected System.Web.UI.WebControls.TextBox txtxwdjj;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.TextBox txtlxr;
		protected System.Web.UI.WebControls.TextBox txtdtrxm;
		protected System.Web.UI.WebControls.DropDownList drpyjxk;
		protected System.Web.UI.WebControls.TextBox txtyjxkdm;
		protected System.Web.UI.WebControls.TextBox txtpgqk;
		protected System.Web.UI.WebControls.TextBox txtsd;

		#endregion
		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				// An absent or empty id means add mode; only a non-empty id loads an existing row
				// into the form.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
					// SqlStr doubles single quotes so the id stays inside the quoted literal, e.g.
					// a'b becomes a''b.
					string vsql = "select * from xwdxx_jbxx where id='"+SqlStr(Request.QueryString["id"])+"'";
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,vsql).Tables[0];
					// When no row matches, the controls keep the defaults from BindDrop, and a
					// later save still takes the UPDATE branch for this id, which then changes no
					// rows.
					if(dt.Rows.Count>0)
					{
						PageCtrl.SetDrpValue(drpzy,dt.Rows[0]["zydm"].ToString());
						PageCtrl.SetDrpValue(drpxkml,dt.Rows[0]["xkml"].ToString());
						PageCtrl.SetDrpValue(drplb,dt.Rows[0]["lb"].ToString());
						txtpzsj.Text=dt.Rows[0]["pzsj"].ToString();
						txtyjfx.Text=dt.Rows[0]["yjfx"].ToString();
						txtxwdjj.Text=dt.Rows[0]["xwdjj"].ToString();
						PageCtrl.SetDrpValue(drpyx,dt.Rows[0]["yxsh"].ToString());
						txtlxr.Text=dt.Rows[0]["lxr"].ToString();
						txtlxdh.Text=dt.Rows[0]["lxdh"].ToString();
						txtlxdh.Text=dt.Rows[0]["lxdh"].ToString();
						txtemail.Text=dt.Rows[0]["email"].ToString();
						txtbz.Text=dt.Rows[0]["bz"].ToString();
						// Bindyjxk filters on drpxkml.SelectedValue, so it must run after drpxkml
						// is set above; before that the filter would be the placeholder's empty
						// value and the stored yjxk could not be selected.
						Bindyjxk();
						PageCtrl.SetDrpValue(drpyjxk,dt.Rows[0]["yjxk"].ToString());
						// The code box is filled straight from the column, so it shows the stored
						// code even when that code is not among the rebuilt list items.
						txtyjxkdm.Text = dt.Rows[0]["yjxk"].ToString();
						txtdtrxm.Text=dt.Rows[0]["xwddtrxm"].ToString();
						txtpgqk.Text=dt.Rows[0]["pgqk"].ToString();
					}
				}
			     //学校代码为10340时，教师用户不可修改和新增学位点信息
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString()=="10340" && SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from t_comm_useringroup where groupcode='js' and userid='"+SqlStr(ts.IsNull(Session["Gmis_LoginUserId"],""))+"'").ToString()!="0")
				{
					// Hiding cmdAdd removes the page's only write path; the disabled controls
					// still show the values loaded above, so the form becomes read-only.
					cmdAdd.Visible=false;
					drpzy.Enabled=false;
					drpxkml.Enabled=false;
					drplb.Enabled=false;
					txtpzsj.Enabled=false;
					txtyjfx.Enabled=false;
					txtxwdjj.Enabled=false;
					drpyx.Enabled=false;
					txtlxr.Enabled=false;
					txtlxdh.Enabled=false;
					txtemail.Enabled=false;
					txtbz.Enabled=false;
					drpyjxk.Enabled=false;
					txtyjxkdm.Enabled=false;
					txtdtrxm.Enabled=false;
					txtpgqk.Enabled=false;
				}
				
			}			
		}
		#endregion
		#region 绑定下拉框
		/// <summary>
		/// Each list gets a leading "--请选择--" item with an empty value, so an untouched list posts
		/// back "" and that empty string is what cmdAdd_Click writes. This must run before
		/// Page_Load calls SetDrpValue, or there would be no items to select.
		/// </summary>
		private void BindDrop()
		{
			//专业代码
			drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,mc from py_zy order by zydm");
			drpzy.DataTextField="mc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			//院系代码
			drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
            drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			//类别代码
			drplb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwdlb order by dm").Tables[0].DefaultView;
			drplb.DataTextField="dmmc";
			drplb.DataValueField="dm";
			drplb.DataBind();
			drplb.Items.Insert(0,new ListItem("--请选择--",""));

			//学科门类
			drpxkml.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_ml order by mldm").Tables[0].DefaultView;
			drpxkml.DataTextField="mlmc";
			drpxkml.DataValueField="mldm";
			drpxkml.DataBind();
			drpxkml.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定一级学科
		//一级学科
		private void Bindyjxk()
		{
			// Keeps first-level codes whose first two characters equal the category code; for
			// example, category 08 keeps a code such as 0812.
			drpyjxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xkdm,xkmc from xk_yjxk where left(xkdm,2)='"+SqlStr(drpxkml.SelectedValue)+"'").Tables[0].DefaultView;
			drpyjxk.DataTextField="xkmc";
			drpyjxk.DataValueField="xkdm";
			drpyjxk.DataBind();
			drpyjxk.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region SQL 字符转义
		//转义SQL字符串中的单引号
		private static string SqlStr(object v)
		{
			// Null becomes an empty string and every single quote is doubled, so any value can sit
			// between quotes in the SQL text.
			return v==null ? "" : v.ToString().Replace("'","''");
		}
		#endregion

		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			// Attaches the click, selection-change and Load handlers; Page_Load runs only through
			// the subscription made here.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.drpxkml.SelectedIndexChanged += new System.EventHandler(this.drpxkml_SelectedIndexChanged);
            this.drpyjxk.SelectedIndexChanged += new System.EventHandler(this.drpyjxk_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 添加，修改
		//添加，修改
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Length counts characters, so 100 characters are accepted; 101 show the message and
			// nothing is saved.
			if(this.txtyjfx.Text.Length>100)
				PageCtrl.ShowMessage(this,"请调整研究方向内容，控制在100字以内！");
			else
			{
				string v_sql="";
                // Same test as in Page_Load: no id in the URL means a new row is inserted.
                if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
				{
					// INSERT ... SELECT has no column list, so values map to columns by position,
					// in the same order the UPDATE branch names them. With the placeholder still
					// selected, zymc receives the text "--请选择--".
					v_sql=v_sql+" insert into xwdxx_jbxx select '"+SqlStr(drpzy.SelectedValue)+"','"+SqlStr(drpzy.SelectedItem.Text)+"','"+SqlStr(drpxkml.SelectedValue)+"',";
					v_sql=v_sql+"'"+SqlStr(drplb.SelectedValue)+"',";

					// An empty date is written as SQL null rather than as an empty string literal.
					if(txtpzsj.Text!="")
						v_sql=v_sql+"'"+SqlStr(txtpzsj.Text)+"','"+SqlStr(txtyjfx.Text)+"','"+SqlStr(txtxwdjj.Text)+"',";
					else
						v_sql=v_sql+"null,'"+SqlStr(txtyjfx.Text)+"','"+SqlStr(txtxwdjj.Text)+"',";

					// Only the two last text fields are trimmed; the others are stored exactly as
					// typed.
					v_sql=v_sql+"'"+SqlStr(drpyx.SelectedValue)+"','"+SqlStr(txtlxr.Text)+"','"+SqlStr(txtlxdh.Text)+"','"+SqlStr(txtemail.Text)+"','"+SqlStr(txtbz.Text)+"','"+SqlStr(drpyjxk.SelectedValue)+"','"+SqlStr(txtdtrxm.Text.Trim())+"','"+SqlStr(txtpgqk.Text.Trim())+"'";			
				}
				else
				{
					v_sql=v_sql+"update xwdxx_jbxx set zydm='"+SqlStr(drpzy.SelectedValue)+"',zymc='"+SqlStr(drpzy.SelectedItem.Text)+"',xkml='"+SqlStr(drpxkml.SelectedValue)+"',";
					v_sql=v_sql+"lb='"+SqlStr(drplb.SelectedValue)+"',";

					if(txtpzsj.Text!="")
						v_sql=v_sql+"pzsj='"+SqlStr(txtpzsj.Text)+"',yjfx='"+SqlStr(txtyjfx.Text)+"',xwdjj='"+SqlStr(txtxwdjj.Text)+"',";
					else
						v_sql=v_sql+"pzsj=null,yjfx='"+SqlStr(txtyjfx.Text)+"',xwdjj='"+SqlStr(txtxwdjj.Text)+"',";

					v_sql=v_sql+"yxsh='"+SqlStr(drpyx.SelectedValue)+"',lxr='"+SqlStr(txtlxr.Text)+"',lxdh='"+SqlStr(txtlxdh.Text)+"',email='"+SqlStr(txtemail.Text)+"',";
					// The where clause uses the same query-string id that Page_Load used to load
					// the row.
					v_sql=v_sql+"bz='"+SqlStr(txtbz.Text)+"',yjxk='"+SqlStr(drpyjxk.SelectedValue)+"',xwddtrxm='"+SqlStr(txtdtrxm.Text.Trim())+"',pgqk='"+SqlStr(txtpgqk.Text.Trim())+"'  where id='"+SqlStr(Request.QueryString["id"])+"'";
				}
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,v_sql);
				// The redirect follows the write; if ExecuteNonQuery throws, the redirect is never
				// reached.
				Response.Redirect("DegreePointInfoPage.aspx");

			}			
		}
		#endregion
		
		#region 学科门类改变事件
		private void drpxkml_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Rebinding replaces every item, so the earlier first-level choice is lost, while
            // txtyjxkdm keeps its old code until a new item is picked.
            drpyjxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xkdm,xkmc from xk_yjxk where left(xkdm,2)='"+SqlStr(drpxkml.SelectedValue)+"'").Tables[0].DefaultView;
			drpyjxk.DataTextField="xkmc";
			drpyjxk.DataValueField="xkdm";
			drpyjxk.DataBind();
			drpyjxk.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 一级学科代码值改变
		private void drpyjxk_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing the placeholder clears the code box, because its value is an empty string.
			txtyjxkdm.Text=drpyjxk.SelectedValue;
		}
		#endregion
	}
}
