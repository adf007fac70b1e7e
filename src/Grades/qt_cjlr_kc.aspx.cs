/*
 * Grade entry page for one class. Three cascading drop-downs pick yx, then kc, then bj within the
 * current term, and the grid lists that class's enrolment rows with any stored py_cj score.
 * Linkbutton2 checks the typed scores and rewrites them in one transaction. Each drop-down binder
 * reads the SelectedValue of the list above it and then calls the next one, so they must run in
 * the order BindDropYx, BindDropKc, BindDropBj. The choices are kept in the xls_cjlr_kc cookie:
 * BuildSQL writes it on every grid bind, and the first two binders read it back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// qt_cjlr_kc 的摘要说明。
	/// </summary>
	public class qt_cjlr_kc : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtkcmc;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.DropDownList drpbj;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDropYx();
				BindData();
			}
		}
		/// <summary>
		/// Lists only rows whose xsbh starts with the session's Gmis_LoginUserYx value. When that
		/// value is empty, the LIKE pattern is just '%', so every row is listed and an empty
		/// placeholder item is put first.
		/// </summary>
		private void BindDropYx()
		{
			drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @yx+'%' order by xsbh",new SqlParameter[]{new SqlParameter("@yx",Session["Gmis_LoginUserYx"].ToString())}).Tables[0].DefaultView;
			drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();
			if(Session["Gmis_LoginUserYx"].ToString()=="") drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			HttpCookie ck = Request.Cookies["xls_cjlr_kc"];
			// The cookie choice is restored before cascading, so BindDropKc filters by it rather
			// than by the first item.
			if(ck!=null)PageCtrl.SetDrpValue(drpyx,ck.Values["yx"]);

			
			BindDropKc();
		}

		#region 连接控件
		private void BindDropKc()
		{
			// The join with v_current_term limits the list to current-term offerings. distinct
			// merges offerings that share a kcbh into one item, shown as kcbh followed by kcmc.
			drpkc.DataSource =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct kcbh,kcbh+' '+kcmc kcmc from  py_kkbj a,v_current_term b where yx=@yx and a.termcode=b.termcode",new SqlParameter[]{new SqlParameter("@yx",drpyx.SelectedValue)}).Tables[0].DefaultView;
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
			
			HttpCookie ck = Request.Cookies["xls_cjlr_kc"];
			// The kc value must be restored before BindDropBj reads drpkc.SelectedValue.
			if(ck!=null)PageCtrl.SetDrpValue(drpkc,ck.Values["kc"]);
			BindDropBj();
		}
        
		private void BindDropBj()
		{
			// Lists the ids of the current-term offerings for the chosen yx and kcbh; these ids
			// are the bjid values that BuildSQL filters on.
			drpbj.DataSource=  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,bjmc from py_kkbj a,v_current_term b where yx=@yx and a.termcode=b.termcode and kcbh=@kcbh",new SqlParameter[]{new SqlParameter("@yx",drpyx.SelectedValue),new SqlParameter("@kcbh",drpkc.SelectedValue)}).Tables[0].DefaultView;
			drpbj.DataTextField="bjmc";
			drpbj.DataValueField="id";
			drpbj.DataBind();
		}
		#endregion

		private void BindData()
		{
			DataView dv =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count is the total row count of the result, not the number of rows on the
			// current grid page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";
			//设置页面大小
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.PageSize = int.Parse(sPageSize);
			//绑定DataGrid
			dgData.DataSource = dv;
            // An index past the last page makes DataBind throw. The catch then moves to the last
            // page and binds again, so a stored index of 5 with only 3 pages becomes 2.
            try {
                dgData.DataBind();
            } catch {
                dgData.CurrentPageIndex = dgData.PageCount-1;
                dgData.DataBind();
            }

		}

		#region build sql
		/// <summary>
		/// Writes the selection cookie as a side effect. It then selects the chosen class's
		/// enrolment rows, with fields from xj and a left-joined py_cj score that is null for a
		/// student with no stored score.
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();

			string strSql = "select a.id,a.xh,b.xm,b.yxsh,b.zydm,a.lb,a.bjid,c.cj from py_kkbj_xkjg a ";
			strSql += " join xj b on a.xh=b.xh ";
			strSql += " left join py_cj c on a.bjid=c.bjid and a.xh=c.xh ";

			// With no class chosen, the 1=2 condition returns no rows, so the grid stays empty
			// instead of listing every enrolment.
			if (drpbj.SelectedValue!="")
				strSql += " where  a.bjid='"+drpbj.SelectedValue.Replace("'","''")+"'";
			else
				strSql+=" where 1=2 ";
			// Students whose xsfl starts with 1 or 2 are left out of the grid and therefore also
			// out of saving.
			strSql +=" and left(b.xsfl,1)<>1 and left(b.xsfl,1)<>2";

			return strSql+=" order by a.xh";
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that every handler, including Page_Load,
		/// is attached before its event fires.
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpkc.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		#region private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinding goes through BuildSQL, so the cookie is also refreshed with the current
			// choices.
			BindData();
		}
		#endregion

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string lb="";
			string termcode="";
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from v_current_term").Tables[0];
			// termcode stays empty if v_current_term returns no row.
			if(dt.Rows.Count>0)termcode = dt.Rows[0]["termcode"].ToString();
			
			// Besides validating, CheckCj turns blank score boxes into "0", which the
			// decimal.Parse calls below depend on.
			if(!CheckCj())return;

			py_kkbjDetails pyb = new py_kkbjDetails();
			ClassOfferingLogic py = new ClassOfferingLogic();
			py_kkbj_xkjgDetails xkjg;
			xjDetails xj;
			ClassEnrollmentLogic jg=new ClassEnrollmentLogic();
			Student2 x=new Student2();
			
			SqlConnection objConn = new SqlConnection(DbConfig.GetSetting());
			objConn.Open();
			SqlTransaction trans = objConn.BeginTransaction();
			try
			{
				// The score of each listed student is deleted and reinserted inside one transaction, so a
				// failure on any row rolls back to the old scores.
				for(;i<dgData.Items.Count;i++)
				{
					TextBox txtcj = (TextBox)dgData.Items[i].FindControl("txtCJ");
					// A score of exactly 0 is stored with kslx "3"; any other score gets "1".
					lb = decimal.Parse(txtcj.Text)==0?"3":"1" ;

					// Cell 6 of each row holds the key that loads the enrolment record. Its bjid
					// then loads the offering, which supplies kcbh and kcxf.
					xkjg = jg.GetDetails(dgData.Items[i].Cells[6].Text); 
					pyb=py.GetDetails(xkjg.bjid);
					// The old score row is deleted first, so the insert below never adds a second
					// score for the same student and class.
					SqlData.ExecuteNonQuery(trans,CommandType.Text,"delete py_cj where bjid=@bjid and xh=@xh",new SqlParameter[]{new SqlParameter("@bjid",xkjg.bjid),new SqlParameter("@xh",xkjg.xh)});
					xj=x.GetDetails(xkjg.xh);
					
					// The student's py_pyjh row for this kcbh, if one exists, supplies xxxq and
					// kclx; without one, both are stored as "0".
					dt = SqlData.ExecuteDataset(trans,CommandType.Text,"select * from py_pyjh where xh=@xh and kcbh=@kcbh",new SqlParameter[]{new SqlParameter("@xh",xkjg.xh),new SqlParameter("@kcbh",pyb.kcbh)}).Tables[0];
					
					//插入成绩表
					string strSql = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk) values ";
					strSql += " (@xh,@termcode,@xxxq,";
					strSql += "@kcbh,@bjid,@cj,@kcxf,'0',@kslx,@xklx,@xwbj,@xwk";
					strSql +=")";
					SqlParameter[] parm = new SqlParameter[11];
					parm[0]= new SqlParameter("@xh",xkjg.xh);
					parm[1]= new SqlParameter("@termcode",termcode);
					parm[2]= new SqlParameter("@xxxq",dt.Rows.Count>0?dt.Rows[0]["xxxq"].ToString():"0");
					parm[3]= new SqlParameter("@kcbh",pyb.kcbh);
					parm[4]= new SqlParameter("@bjid",xkjg.bjid);
					parm[5]= new SqlParameter("@cj",decimal.Parse(txtcj.Text));
					// Credit is given only at 60 or above: a score of 59.5 stores kcxf "0", while
					// 60 stores the offering's kcxf.
					parm[6]= new SqlParameter("@kcxf",decimal.Parse(txtcj.Text)>=60?pyb.kcxf:"0");
					parm[7]= new SqlParameter("@kslx",lb);
					parm[8]= new SqlParameter("@xklx",xkjg.lb);
					// xwbj depends only on the offering's credit being above zero, not on the
					// score.
					parm[9]= new SqlParameter("@xwbj",decimal.Parse(pyb.kcxf)>0?"1":"0");
					parm[10]= new SqlParameter("@xwk",dt.Rows.Count>0?dt.Rows[0]["kclx"].ToString():"0");
					SqlData.ExecuteNonQuery(trans,CommandType.Text,strSql,parm);
				}

				//存储过程取得公共&学位课程学分的总和
				SqlParameter[] parms = new SqlParameter[2];
				// Runs once after the loop with the kcbh of the last offering loaded. Every grid
				// row shares the selected bjid, so this is the page's course.
				parms[0]= new SqlParameter("@termcode",SqlDbType.Int);
				parms[0].Value=termcode;
				parms[1]= new SqlParameter("@kcbh1",SqlDbType.VarChar);
				parms[1].Value=pyb.kcbh;
				SqlData.ExecuteNonQuery(trans,CommandType.StoredProcedure,"p_py_gghxfjs_kc",parms);

				trans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
			}
			catch(Exception ex)
			{
				// Rolling back also restores the rows deleted earlier in the loop.
				trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ex.Message);
			}
			finally
			{
				objConn.Close();
			}
		}

		/// <summary>
		/// Returns true when s parses as a decimal, so "85.5" passes as well as "85"; the caller
		/// checks the 0 to 100 range.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal ra = 0;
			try
			{
				ra = decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}
		private py_cjDetails details = new py_cjDetails();			
		private Grade cj = new Grade();
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			TextBox txtcj = (TextBox)e.Item.FindControl("txtcj");
			if(txtcj!=null)
			{
				// Rewrites the key code of Enter (13) to that of Tab (9) in the browser's keydown
				// event.
				txtcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				//改变颜色
				try
				{
					// Parse failures, such as an empty box, are swallowed and leave the box
					// uncoloured.
					if(decimal.Parse(txtcj.Text)<60 && decimal.Parse(txtcj.Text)!=0)txtcj.BackColor=System.Drawing.Color.Red;
					if(e.Item.Cells[6].Text=="3")//旷考改变颜色
					{
						e.Item.Cells[4].ForeColor=System.Drawing.Color.Red;
					}
				}
				catch
				{
				}
			}
		}
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			CheckCj();
		}

		private bool CheckCj()
		{
			// An empty grid fails the check, which also keeps the average below from dividing by
			// zero.
			if(dgData.Items.Count<=0)return false;
			decimal cjz = 0;
			decimal pjcj=0;
			for(int i=0;i<dgData.Items.Count;i++)
			{
				TextBox txt = (TextBox)dgData.Items[i].FindControl("txtCJ");
				// txt and txtcj are the same control, found twice.
				txt.Text = txt.Text==""?"0":txt.Text;
				TextBox txtcj = (TextBox)dgData.Items[i].FindControl("txtCJ");	
				// The first value that is not a decimal or lies outside 0 to 100 is marked and
				// ends the check. Later rows keep their old colour and the totals are not updated.
				if(!CtypeInt(txtcj.Text) || decimal.Parse(txtcj.Text)<0 || decimal.Parse(txtcj.Text)>100)
				{
					txtcj.BackColor =System.Drawing.Color.YellowGreen;
					PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
					return false;
				}
				cjz +=decimal.Parse(txt.Text);
				if(decimal.Parse(txtcj.Text)<60 && decimal.Parse(txtcj.Text)>0)txtcj.BackColor=System.Drawing.Color.Red;
				else txtcj.BackColor=System.Drawing.Color.White;
				// Only the exact text "0" (blanks were already turned into "0") gets the label.
				// "0.0" passes as a zero score but is not labelled.
				if(txtcj.Text=="0" || txtcj.Text=="")
				{
					dgData.Items[i].Cells[4].ForeColor=System.Drawing.Color.Red;
					dgData.Items[i].Cells[4].Text ="旷考";
				}

			}
			lblcj.Text = "学生总成绩:"+cjz.ToString()+"分";
			// Zeros count in the average: scores 80, 0 and 70 give a total of 150 and an average
			// of 50.
			pjcj = cjz/dgData.Items.Count;
			lblcj.Text +="    平均成绩:"+pjcj.ToString()+"分";
			return true;
		}
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing yx rebinds kc and, through it, bj.
			BindDropKc();
		}

		private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropBj();
		}

        /// <summary>
        /// No expiry is set, so the cookie lasts only for the browser session. Only its yx and kc
        /// values are read back, by BindDropYx and BindDropKc.
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie ck = new HttpCookie("xls_cjlr_kc");
            ck.Values.Add("yx",drpyx.SelectedValue);
            ck.Values.Add("kc",drpkc.SelectedValue);
            ck.Values.Add("bj",drpbj.SelectedValue);
            Response.AppendCookie(ck);
        }
	}
}
