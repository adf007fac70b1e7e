/*
 * Loads and saves one xj_dblwxxb row for the xh given in the query string, along with its chosen
 * papers in xw_bslwdbzp and two child grids of xw_bslwdb_xstl and xw_bslwdb_xshy rows. On first
 * load, Page_Load fills the paper lists, the dgData check grid, the form fields (through display)
 * and both child grids. It also decides from the query string and the login user's group modules
 * whether saving is offered. cmdAdd_Click inserts when txtxh is empty and updates otherwise, then
 * calls display again so that a fresh insert fills txtxh and later saves become updates. The paper
 * buttons and grid commands change the database or the edit index and then rebind only the control
 * they affect.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis;
using Nsoft.Common;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Degree
{
	/// <summary>
	/// Every query here takes xh from Request.QueryString["xh"] on each request rather than keeping
	/// it, so each postback URL has to carry that parameter.
	/// </summary>
	public class EditdbxxInfo_bs : PageBase
	{
		protected System.Web.UI.WebControls.Label lbltitle;
		/// <summary>
		/// Its Visible value, decided on first load, is the save permission that cmdAdd_Click
		/// checks again on postback.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox dbrq;
		/// <summary>
		/// A local variable with the same name in cmdAdd_Click hides this field, which is why that
		/// method reads it as this.ksrq.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ksrq;
		protected System.Web.UI.WebControls.TextBox jsrq;
		protected System.Web.UI.WebControls.TextBox txttm;
		protected System.Web.UI.WebControls.TextBox txtztc;
		protected System.Web.UI.WebControls.TextBox txtywtm;
		protected System.Web.UI.WebControls.TextBox txtywztc;
		protected System.Web.UI.WebControls.TextBox txtywzy;
		protected System.Web.UI.WebControls.TextBox txtid;
		/// <summary>
		/// Holds the xh of the loaded xj_dblwxxb row. While it is empty, display fills the form and
		/// cmdAdd_Click inserts instead of updating.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtstatus;
		protected System.Web.UI.WebControls.DropDownList drplx;
		protected System.Web.UI.WebControls.TextBox txtzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtbydbtg;
		protected System.Web.UI.WebControls.TextBox txtxwtltg;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.Button btnAdd;
		/// <summary>
		/// Papers of this xh not yet linked in xw_bslwdbzp; btnAdd links the selected one.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox listLw;
		protected System.Web.UI.WebControls.Button btnDel;
		/// <summary>
		/// Papers already linked in xw_bslwdbzp; cmdAdd_Click refuses to save while this list has
		/// fewer than three items.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox ListLw1;
		protected System.Web.UI.WebControls.DataGrid dgDataXstl;
		protected System.Web.UI.WebControls.DataGrid dgDataXshy;
		protected System.Web.UI.WebControls.LinkButton LinkDel;
		protected System.Web.UI.WebControls.TextBox txtdd;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在文本框中按回车键时切换到下一个控件
			TextBox tbox;
			// Only the direct children of the control with ID Form1 are visited, so text boxes
			// nested in the grids or other containers get no handler. The exact type-name
			// comparison also skips subclasses of TextBox.
			foreach (System.Object c1 in this.Page.FindControl("Form1").Controls )
			{
				//遍历Form1中的所有控件
				if(c1.GetType().ToString()=="System.Web.UI.WebControls.TextBox")
				{
					tbox = (TextBox)c1;
					// Multiline boxes are left alone so Enter still adds a line break there. In
					// other boxes the script rewrites key code 13 (Enter) to 9 (Tab).
					if(tbox.TextMode!=TextBoxMode.MultiLine )//为非多行文本框添加Attributes
                       tbox.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
				}
			}
			// Postbacks do not rerun this block, so each event handler must rebind whatever it
			// changes itself.
			if(!Page.IsPostBack)
			{
				BindList();
				SqlParameter[] p=new SqlParameter[1];
				p[0]=new SqlParameter("@xh",SqlDbType.VarChar);
				p[0].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
				// The first result table of the stored procedure feeds dgData, and the value each
				// row shows through lblsftg drives the colouring below.
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xsdbsqcheck",p);
				dgData.DataSource=ds.Tables[0].DefaultView;
				dgData.DataBind();
				//添加处理，审核不通过标注为红色
				for(int i=0;i<dgData.Items.Count;i++)
				{
					Label sftg=(Label)dgData.Items[i].FindControl("lblsftg");
					if(sftg!=null)
					{
						// Only the exact text "0" marks a row; items whose template has no lblsftg
						// are skipped by the null check.
						if(sftg.Text=="0")
							dgData.Items[i].ForeColor=System.Drawing.Color.Red;
					}
				}
				
				display();
				//user=gly 仅对有答辩申请信息维护(Edit_lwdbxx.aspx)权限的用户有效
				if(Request.QueryString["user"]=="gly" && ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select modulecode from t_comm_module where PATINDEX('%Edit_lwdbxx.aspx%',target)>0 and modulecode in (select modulecode from t_comm_groupmodule where groupcode in (select groupcode from t_comm_useringroup where userid=@userid))",new SqlParameter("@userid",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())),"").ToString()!="")
				{
					lnkExit.NavigateUrl="Edit_lwdbxx.aspx";
					cmdAdd.Visible=true;
				}
				else
				{
					// Any other caller gets a view without saving, and the exit link goes to
					// DefenseApplicationQuery.aspx.
					lnkExit.NavigateUrl="DefenseApplicationQuery.aspx";
					cmdAdd.Visible=false;
				}
				
				this.BindDataXstl();
				this.BindDataXshy();
			}
		}
		
		/// <summary>
		/// Reloads the report rows for the query-string xh. Edit, cancel, update and delete all
		/// call it so the grid shows the database state under the current EditItemIndex.
		/// </summary>
		private void BindDataXstl()
		{
			dgDataXstl.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,zbdw,sj,dd,bgr,bgzt from xw_bslwdb_xstl where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())}).Tables[0].DefaultView;
			dgDataXstl.DataBind();
		}
		
		/// <summary>
		/// Same pattern as BindDataXstl for xw_bslwdb_xshy rows, which every dgDataXshy handler
		/// rebinds after its change.
		/// </summary>
		private void BindDataXshy()
		{
			dgDataXshy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,hymc,sj,dd,sfbrbg,brbgtm from xw_bslwdb_xshy where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())}).Tables[0].DefaultView;
			dgDataXshy.DataBind();
		}
		

		/// <summary>
		/// listLw gets this xh's xw_lwcg papers whose id appears nowhere in xw_bslwdbzp, whatever
		/// the xh there. ListLw1 gets the papers joined to this xh's xw_bslwdbzp rows. Inserting or
		/// deleting an xw_bslwdbzp row and rebinding therefore moves a paper between the two lists.
		/// </summary>
		private void BindList()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,lwmc from xw_lwcg where xh=@xh and id not in(select lwid from xw_bslwdbzp)",new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())}).Tables[0].DefaultView;
			// The list shows lwmc and posts the paper id as its value.
			this.listLw.DataSource=dv.Table.DefaultView;
			this.listLw.DataTextField="lwmc";
			this.listLw.DataValueField="id";
			this.listLw.DataBind();

			this.ListLw1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select a.lwid,b.lwmc from xw_bslwdbzp a,xw_lwcg b where a.lwid=b.id and a.xh=@xh",new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())}).Tables[0].DefaultView;
			this.ListLw1.DataTextField="lwmc";
			this.ListLw1.DataValueField="lwid";
			this.ListLw1.DataBind();
		}

         /// <summary>
		/// 显示答辩论文信息
		/// </summary>
		private void display()
		{
			// The whole body is skipped once txtxh holds a value, so after an update the form
			// keeps what the user typed instead of reloading from the database.
			if(txtxh.Text=="")
			{
                // The type list must be rebound first because the SelectedValue assignment below
                // has to find the stored lwlx among the dm_lwlx codes. A value missing from the
                // bound list makes that assignment throw.
                BindDrop();
                // These are the defaults when no row exists: today as the end date, and the
                // py_ktbg ktrq as the start date, formatted yyyy-mm-dd by style 120. A found row
                // overwrites them.
                jsrq.Text=DateTime.Now.ToString("yyyy-MM-dd");
                ksrq.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),ktrq,120) ktrq from py_ktbg where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()) }), "").ToString();//会前自动带出开题日期，当开题日期为空时为空
                
                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xh,lwtm,lwlx,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg,dbdd from xj_dblwxxb where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())}).Tables[0];
                if(dt.Rows.Count!=0)
                {                    
                    txtxh.Text=dt.Rows[0]["xh"].ToString();
                    drplx.SelectedValue=dt.Rows[0]["lwlx"].ToString();
                    txttm.Text=dt.Rows[0]["lwtm"].ToString();
                    txtztc.Text=dt.Rows[0]["lwztc"].ToString();
                    txtzy.Text=dt.Rows[0]["lwzy"].ToString();
                    // Each date is parsed on its own and a failure is swallowed, so a null or
                    // unparsable column keeps the value set above. For example, a DBNull lwksrq
                    // becomes "", DateTime.Parse throws, and ksrq keeps the ktrq date.
                    try
                    {
                        ksrq.Text=DateTime.Parse(dt.Rows[0]["lwksrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {}
                    try
                    {
                        jsrq.Text=DateTime.Parse(dt.Rows[0]["lwjsrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {}
                    try
                    {
                        // dbrq has no default, so it keeps its earlier text when lwdbrq cannot be
                        // parsed.
                        dbrq.Text=DateTime.Parse(dt.Rows[0]["lwdbrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {}
                    txtywtm.Text=dt.Rows[0]["ywlwtm"].ToString();
                    txtywztc.Text=dt.Rows[0]["ywztc"].ToString();
                    txtywzy.Text=dt.Rows[0]["ywzy"].ToString();
                    // status, bydbtg and xwtltg are only shown here. cmdAdd_Click writes '0' to
                    // them on insert and leaves them untouched on update.
                    txtstatus.Text=dt.Rows[0]["status"].ToString();
                    txtbydbtg.Text=dt.Rows[0]["bydbtg"].ToString();
                    txtxwtltg.Text=dt.Rows[0]["xwtltg"].ToString();
                    txtdd.Text=dt.Rows[0]["dbdd"].ToString();
                }                
            }
        }

        private void BindDrop()
        {
            // Aliases lwlxm to dm (the posted value) and lwlx to mc (the shown text), ordered by
            // lwlxm.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwlxm dm,lwlx mc from dm_lwlx order by lwlxm").Tables[0].DefaultView;
            drplx.DataSource=dv;
            drplx.DataTextField = "mc";
            drplx.DataValueField = "dm";
            drplx.DataBind();
        }		

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and click handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgDataXstl.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgDataXstl_ItemCreated);
			this.dgDataXstl.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_CancelCommand);
			this.dgDataXstl.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_EditCommand);
			this.dgDataXstl.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_UpdateCommand);
			this.dgDataXstl.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_DeleteCommand);
			this.dgDataXshy.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgDataXshy_ItemCreated);
			this.dgDataXshy.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_CancelCommand);
			this.dgDataXshy.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_EditCommand);
			this.dgDataXshy.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_UpdateCommand);
			this.dgDataXshy.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_DeleteCommand);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // The Visible value set on first load also guards the server side, so a click arriving
            // without the button being shown saves nothing.
            if (!this.cmdAdd.Visible)//无权限(见 Page_Load)不保存
                return;
            // At least three papers must be in ListLw1 before anything is written.
            if (this.ListLw1.Items.Count < 3)
            {
                PageCtrl.ShowMessage(this, "代表作品必须选择3-5篇");
                return;
            }
            else
            {
                // The ktrq date is looked up again because an insert stores it as lwksrq and
                // ignores the start-date box; only the update path uses this.ksrq.Text.
                string ksrq = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),ktrq,120) from py_ktbg where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()) }), "").ToString();
                string sql = "";
                string lwksrq = ksrq;

                //将单撇号统一替换成中撇号
                string zy = txtzy.Text.Replace("'", "’");
                // With zy, these are the only fields altered, so it's is stored as it’s. txttm and
                // txtztc are passed unchanged.
                string ywtm = txtywtm.Text.Replace("'", "’");
                string ywztc = txtywztc.Text.Replace("'", "’");
                string ywzy = txtywzy.Text.Replace("'", "’");

                // An empty txtxh means display found no row, so a new row is inserted with status,
                // bydbtg and xwtltg set to '0'. Otherwise the row whose xh equals txtxh is updated
                // and those three columns stay as they are.
                if (txtxh.Text == "")
                {                   
                    sql += " insert xj_dblwxxb (xh,lwtm,lwlx,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg,dbdd ) values(";
                    sql += " @xh,";
                    sql += " @lwtm,";
                    sql += " @lwlx,";
                    sql += " @lwztc,";
                    sql += " @lwzy,";
                    sql += " @lwksrq,";
                    sql += " @lwjsrq,";
                    sql += " @lwdbrq,";
                    sql += " @ywlwtm,";
                    sql += " @ywztc,";
                    sql += " @ywzy,";
                    sql += " '0',";
                    sql += " '0',";
                    sql += " '0',@dbdd)";
                }
                else
                {
                    // The this. prefix is needed because the local ksrq string declared above
                    // hides the ksrq text box field.
                    lwksrq = this.ksrq.Text;
                    sql += " update xj_dblwxxb set ";
                    sql += " lwtm=@lwtm,";
                    sql += " lwlx=@lwlx,";
                    sql += " lwztc=@lwztc,";
                    sql += " lwzy=@lwzy,";
                    sql += " lwksrq=@lwksrq,";
                    sql += " lwjsrq=@lwjsrq,";
                    sql += " lwdbrq=@lwdbrq,";
                    sql += " ywlwtm=@ywlwtm,";
                    sql += " ywztc=@ywztc,";
                    sql += " ywzy=@ywzy,dbdd=@dbdd";
                    // The update is keyed by @oldxh from txtxh, while the insert takes @xh from
                    // the query string. Both values are in the parameter array either way.
                    sql += " where xh=@oldxh";
                }
                // Date values are passed as the raw text of the boxes, so any conversion is left
                // to the database.
                SqlParameter[] p = new SqlParameter[]
                {
                    new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()),
                    new SqlParameter("@lwtm", txttm.Text),
                    new SqlParameter("@lwlx", drplx.SelectedValue),
                    new SqlParameter("@lwztc", txtztc.Text),
                    new SqlParameter("@lwzy", zy.ToString()),
                    new SqlParameter("@lwksrq", lwksrq),
                    new SqlParameter("@lwjsrq", jsrq.Text),
                    new SqlParameter("@lwdbrq", dbrq.Text),
                    new SqlParameter("@ywlwtm", ywtm.ToString()),
                    new SqlParameter("@ywztc", ywztc.ToString()),
                    new SqlParameter("@ywzy", ywzy.ToString()),
                    new SqlParameter("@dbdd", this.txtdd.Text),
                    new SqlParameter("@oldxh", txtxh.Text)
                };
                try
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, p);

                    // After every successful save, insert or update alike, sqxwrq is stamped with
                    // DateTime.Now.ToString(), whose text follows the server's current culture.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj set sqxwrq=@sqxwrq where xh=@xh", new SqlParameter[] { new SqlParameter("@sqxwrq", DateTime.Now.ToString()), new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()) });
                    // After an insert txtxh is still empty, so this call fills it from the new row
                    // and the next save becomes an update. After an update, display does nothing.
                    display();
                    PageCtrl.ShowMessage(this, "保存成功!"); 
                }
                catch (Exception er)
                {
                    // The message includes the full exception text, stack trace included.
                    PageCtrl.ShowMessage(this, "保存出错!"+er.ToString());
                }
            }
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // A non-empty list is the only check. With nothing selected, SelectedValue is "", and
            // any database error is swallowed, so no message appears either way.
            if (this.listLw.Items.Count > 0)
            {
                try
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xw_bslwdbzp(xh,lwid)values(@xh,@lwid)", new SqlParameter[] { new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()), new SqlParameter("@lwid", this.listLw.SelectedValue) });
                    // Rebinding moves the linked paper from listLw into ListLw1 (see BindList).
                    this.BindList();
                }
                catch
                { }
            }
        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            if (this.ListLw1.Items.Count > 0)
            {
                try
                {                    
                    // Removes only this xh's link to the paper. On rebind the paper returns to
                    // listLw unless another xh still links it.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_bslwdbzp where xh=@xh and lwid=@lwid", new SqlParameter[] { new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()), new SqlParameter("@lwid", this.ListLw1.SelectedValue) });

                    this.BindList();
                }
                catch
                { }
            }
        }
		
		#region 学术报告
		private void dgDataXstl_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 leaves edit mode, and the rebind makes the row render with its item
			// template again.
			dgDataXstl.EditItemIndex = -1;
			this.BindDataXstl();
		}

		private void dgDataXstl_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row id comes from the lblid label in the clicked row's template.
			Label lblid = (Label)e.Item.FindControl("lblid");
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xw_bslwdb_xstl where id=@id",new SqlParameter[]{new SqlParameter("@id",lblid.Text)});
			this.BindDataXstl();
		}

		private void dgDataXstl_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting the index alone does not create the edit-template controls; the rebind does.
			dgDataXstl.EditItemIndex = e.Item.ItemIndex;
			this.BindDataXstl();
			
		}

		private void dgDataXstl_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if(e.Item.ItemIndex>=0)
			{//mOvER行变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
				
			}
			// This runs for every item type; items without a LinkDel control are skipped by the
			// null check.
			LinkButton linkDel=(LinkButton)e.Item.FindControl("LinkDel");
			if(linkDel!=null)		
				linkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgDataXstl_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblid;
			TextBox zbdw;
			TextBox xsltsj;
			TextBox dd;
			TextBox bgr;
			TextBox bgzt;
			// While a row is in edit mode, its edit-template boxes (IDs ending in 1) are read and
			// that row is updated. Otherwise the unsuffixed boxes are read and a new row is
			// inserted.
			if(this.dgDataXstl.EditItemIndex>=0)
			{
				// An update must come from a data row on the current page; any other item is
				// ignored.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgDataXstl.Items.Count) 
					return;
				lblid=(Label)(e.Item.FindControl("lblid"));
				zbdw=(TextBox)e.Item.FindControl("txtzbdw1");
				xsltsj=(TextBox)e.Item.FindControl("txtxsltsj1");
				dd=(TextBox)e.Item.FindControl("txtdd1");
				bgr=(TextBox)e.Item.FindControl("txtbgr1");
				bgzt=(TextBox)e.Item.FindControl("txtbgzt1");
			}
			else
			{
				lblid=(Label)(e.Item.FindControl("lblid"));
				zbdw=(TextBox)e.Item.FindControl("txtzbdw");
				xsltsj=(TextBox)e.Item.FindControl("txtxsltsj");
				dd=(TextBox)e.Item.FindControl("txtdd");
				bgr=(TextBox)e.Item.FindControl("txtbgr");
				bgzt=(TextBox)e.Item.FindControl("txtbgzt");
			}
			// sj, dd, bgr and bgzt are checked in that order and only the first empty one is
			// reported; zbdw may be empty. Text of only spaces counts as empty.
			if(xsltsj.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"时间必须输入!" ); 
			}
			else if(dd.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"地点必须输入!" ); 
				
			}
			else if(bgr.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"报告人必须输入!" ); 				
			}
			else if(bgzt.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"报告主题必须输入!" ); 				
			}
			else
			{
				
				string strsql="";
				if(dgDataXstl.EditItemIndex>=0)
				{				
					strsql="update xw_bslwdb_xstl set zbdw=@zbdw,sj=@sj,dd=@dd,bgr=@bgr,bgzt=@bgzt where id=@id";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@zbdw",zbdw.Text),new SqlParameter("@sj",xsltsj.Text),new SqlParameter("@dd",dd.Text),new SqlParameter("@bgr",bgr.Text),new SqlParameter("@bgzt",bgzt.Text),new SqlParameter("@id",lblid.Text)});
				}
				else
				{
					// The values list names no columns, so it must follow the table's column
					// order, with null in the last position. ExecuteDataset is only used to run
					// the statement, and its result is dropped.
					strsql="insert into xw_bslwdb_xstl values(@xh,@zbdw,@sj,@dd,@bgr,@bgzt,null)";
					SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString()),new SqlParameter("@zbdw",zbdw.Text),new SqlParameter("@sj",xsltsj.Text),new SqlParameter("@dd",dd.Text),new SqlParameter("@bgr",bgr.Text),new SqlParameter("@bgzt",bgzt.Text)});
				}
				// Only a save that passed validation leaves edit mode. After a message the grid
				// stays as it was so the input can be corrected.
				dgDataXstl.EditItemIndex=-1;
				this.BindDataXstl();			
			}
			
		}
		#endregion

		#region 学术会议
		private void dgDataXshy_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgDataXshy.EditItemIndex = -1;
			this.BindDataXshy();
		}

		private void dgDataXshy_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// This grid's id label is lblxshyid, not lblid.
			Label lblid = (Label)e.Item.FindControl("lblxshyid");
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xw_bslwdb_xshy where id=@id",new SqlParameter[]{new SqlParameter("@id",lblid.Text)});
			this.BindDataXshy();
		}

		private void dgDataXshy_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgDataXshy.EditItemIndex = e.Item.ItemIndex;
			this.BindDataXshy();
			
			// This runs after the rebind so the edit row's drop-down exists. The stored text in
			// lblsfbrbg1 selects the first option when it equals that option's value, and the
			// second option in every other case.
			foreach(DataGridItem item in this.dgDataXshy.Items)
			{
				//显示报告状态
				DropDownList drp=(DropDownList)item.FindControl("drpsfbrbg1");
				Label lbl=(Label)item.FindControl("lblsfbrbg1");
				if(drp!=null&&lbl!=null)
				{
					if(drp.Items[0].Value==lbl.Text)
						drp.Items[0].Selected=true;
					else
						drp.Items[1].Selected=true;
				}
			}
			
		}

		private void dgDataXshy_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{//mOvER行变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
				
			}
			// The delete button in this grid's template has the ID LinkButton1.
			LinkButton linkDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(linkDel!=null)		
				linkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgDataXshy_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblid;
			TextBox hymc;
			TextBox xshysj;
			TextBox xshydd;
			DropDownList drpsfbrbg;
			TextBox brbgtm;
			// Same split as the report grid: suffix-1 controls for the row in edit mode,
			// unsuffixed controls for a new row.
			if(this.dgDataXshy.EditItemIndex>=0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgDataXshy.Items.Count) 
					return;
				lblid=(Label)(e.Item.FindControl("lblxshyid"));
				hymc=(TextBox)e.Item.FindControl("txthymc1");
				xshysj=(TextBox)e.Item.FindControl("txtxshysj1");
				xshydd=(TextBox)e.Item.FindControl("txtxshydd1");
				drpsfbrbg=(DropDownList)e.Item.FindControl("drpsfbrbg1");
				brbgtm=(TextBox)e.Item.FindControl("txtbrbgtm1");
			}
			else
			{
				lblid=(Label)(e.Item.FindControl("lblxshyid"));
				hymc=(TextBox)e.Item.FindControl("txthymc");
				xshysj=(TextBox)e.Item.FindControl("txtxshysj");
				xshydd=(TextBox)e.Item.FindControl("txtxshydd");
				drpsfbrbg=(DropDownList)e.Item.FindControl("drpsfbrbg");
				brbgtm=(TextBox)e.Item.FindControl("txtbrbgtm");
			}

			// sj and dd are always required; brbgtm is required only when sfbrbg is 是.
			if(xshysj.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"时间必须输入!" ); 
			}
			else if(xshydd.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"地点必须输入!" ); 
				
			}
			else if(drpsfbrbg.SelectedValue=="是"&&brbgtm.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"本人报告题目必须输入!" ); 				
			}
			else
			{
				// With 否 selected, any typed brbgtm is cleared before saving, so 否 plus a title is
				// stored with an empty brbgtm.
				if(drpsfbrbg.SelectedValue=="否"&&brbgtm.Text.Trim()!="")
					brbgtm.Text="";
				string strsql="";
				if(dgDataXshy.EditItemIndex>=0)
				{				
					strsql=" update xw_bslwdb_xshy set hymc=@hymc,sj=@sj,dd=@dd,sfbrbg=@sfbrbg,brbgtm=@brbgtm where id=@id";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@hymc",hymc.Text),new SqlParameter("@sj",xshysj.Text),new SqlParameter("@dd",xshydd.Text),new SqlParameter("@sfbrbg",drpsfbrbg.SelectedValue),new SqlParameter("@brbgtm",brbgtm.Text),new SqlParameter("@id",lblid.Text)});
				}
				else
				{
					// This is a positional insert like the report grid's, so the values must match
					// the table's column order, with null in the last position.
					strsql="insert into xw_bslwdb_xshy values(@xh,@hymc,@sj,@dd,@sfbrbg,@brbgtm,null)";
					SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString()),new SqlParameter("@hymc",hymc.Text),new SqlParameter("@sj",xshysj.Text),new SqlParameter("@dd",xshydd.Text),new SqlParameter("@sfbrbg",drpsfbrbg.SelectedValue),new SqlParameter("@brbgtm",brbgtm.Text)});
				}
				// The grid leaves edit mode and reloads only after a save that passed validation.
				dgDataXshy.EditItemIndex=-1;
				this.BindDataXshy();			
			}
			
		}
		#endregion
	}
}
