/*
 * Lists the students enrolled under the selected course (drpkc) and nj so that grades can be
 * entered, then writes those grades to py_cj. On the first request, BindDrop fills both drop-downs
 * and applies any saved choices from the "kcjhcj" cookie. BindData then runs the query from
 * BuildSQL, which reads those selections, and binds it to dgData, keeping the page index and sort
 * order in session. dgData_ItemDataBound sets each row to either text-box or drop-down entry,
 * based on py_kc.sj for the course. Linkbutton2 calls SaveKc, which walks the grid rows and
 * replaces each student's py_cj record through the parameterized RunCommand helper.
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
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	public class CourseGradeEntryPage2 : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Data.DataSet dsXsInfo;
		protected System.Web.UI.WebControls.Label lblkc;
		protected System.Web.UI.WebControls.Label lblnj;
		/// <summary>
		/// Linkbutton2_Click sets this to "0" and passes it to SaveKc as tjcs; inside SaveKc a
		/// local of the same name holds py_kc.sj instead.
		/// </summary>
		protected string tjbj;

		#region 页面加载过程
		/// <summary>
		/// Binding runs only on the first request, because on a postback the grid rows keep their
		/// posted values; binding again here would overwrite entered grades before SaveKc reads
		/// them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// BindDrop must run before BindData because BuildSQL reads the selected values of
				// drpkc and drpnj.
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// The cookie carries the course number under kcbh_akcjh and the nj under nj_akcjh.
			HttpCookie CkCookie = Request.Cookies["kcjhcj"];
			if (CkCookie!=null)
			{
				// Looks up the course name for the cookie's kcbh; single quotes are doubled before
				// the value is placed inside the SQL string literal.
				lblkc.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.Text,"select kcmc from py_kc where kcbh='"+CkCookie.Values["kcbh_akcjh"].ToString().Replace("'","''")+"'").ToString();
				lblnj.Text=CkCookie.Values["nj_akcjh"].ToString();
			}
			DataTable dtTemp=new DataTable();
			// Distinct non-empty nj values from xj, newest first.
			dtTemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
			drpnj.DataSource=dtTemp;
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
			// The first item has an empty value, which BuildSQL reads as "no nj filter".
			drpnj.Items.Insert(0,new ListItem("--请选择--",""));
			// Lists only the courses whose jsbh equals the logged-in user id from session; with no
			// blank item, the first course is selected unless the cookie sets one.
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select kcbh,kcmc from py_kc where jsbh='"+PageBase.ts.IsNull(this.Session["Gmis_LoginUserId"],"")+"'").Tables[0];
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
            if (CkCookie!=null)
            {
                // Assigning a SelectedValue that is not among the list items makes ASP.NET throw,
                // so the cookie values must match a listed course and nj.
                drpkc.SelectedValue=CkCookie.Values["kcbh_akcjh"].ToString();
                drpnj.SelectedValue=CkCookie.Values["nj_akcjh"].ToString();
            }
		}
		#endregion
		#region 绑定数据集
		private void BindData()
		{
			DataView dsTemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			// The count covers every row the query returned, not just the rows on the current
			// page.
			lblNum.Text="(共:"+dsTemp.Table.Rows.Count +"条)";
			dgData.CurrentPageIndex=int.Parse( PageBase.ts.IsNull( this.Session["akcjhlrcjdsxqpage"] , "0").ToString());
			// dgData_SortCommand stores this sort expression; an empty string keeps the query's
			// own order.
			dsTemp.Sort   =PageBase.ts.IsNull( this.Session["akcjhlrcjdsxqsort"],"") .ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dsTemp;
			try
			{
				// If the stored page index is past the last page, DataBind throws and the catch
				// binds again on the last page. For example, with page size 20 and index 2 saved
				// from 45 rows, a drop to 30 rows gives PageCount 2, so the index becomes 1.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion
		#region 查询语句
		/// <summary>
		/// Returns one row per py_pyjh entry for the selected course, limited to students with
		/// status '1' and the chosen nj if any. termcode, xxxq and cj come back as empty strings.
		/// The query drops rows whose py_cj kslx is '3', and any xh+kcbh pair that already has a
		/// py_cj record with xxxq '2' or '3' and kslx other than '3'.
		/// </summary>
		public string BuildSQL(bool print)
		{
			string strTemp = " select distinct a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xklx,'' termcode,"
				+"case a.xklx when '1' then'是' else '否' end xwk,'' xxxq,a.kclx,"
				+" '' cj,a.bz,isnull(d.xwbj,0) as tjbj "
				+" from py_pyjh a "
                        +" left join py_kc b on a.kcbh=b.kcbh"
                         +" left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh "
				+" left join xj c on a.xh=c.xh   where 1=1 " ;
			//开课班不考虑重修
			strTemp+= " and a.kcbh='"+drpkc.SelectedValue+"' "
                    +"     and isnull(d.kslx,'')<>'3'and  (a.xh+a.kcbh)  not  in (select xh+kcbh from py_cj where kcbh='"+drpkc.SelectedValue+"' and xxxq in ('2','3') and kslx!='3') ";
			// An empty drpnj value (the placeholder item) leaves every nj in the result.
			if(drpnj.SelectedValue!="") strTemp=strTemp+" and c.nj='"+drpnj.SelectedValue+"'";
			strTemp+=" and c.status='1' ";
            // Rows with a higher xklx come first, then rows are ordered by student number.
            strTemp+=" order by a.xklx desc,a.xh ";
			return strTemp;  
		}
		#endregion
		#region 事件函数：所有的Click事件函数
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a script that reloads the page's own path as a fresh request, so Page_Load
			// binds the page again.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex 0 or more; header, footer and pager items have -1 and
			// get no hover effect.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice switches to " desc". A third click compares "x desc"
            // with "x", finds no match, and goes back to ascending.
            if(PageBase.ts.IsNull(this.Session["akcjhlrcjdsxqsort"],"") .ToString()==e.SortExpression)
                this.Session["akcjhlrcjdsxqsort"]=e.SortExpression +" desc";
            else
                this.Session["akcjhlrcjdsxqsort"]=e.SortExpression;
            BindData();
        }

		/// <summary>
		/// Returns true when decimal.Parse accepts the text, e.g. "85.5" gives true; "abc", "" or
		/// null make Parse throw, and the catch returns false.
		/// </summary>
		public  bool CtypeInt( string s )
		{
			decimal parsed=0;
			try
			{
				parsed = decimal.Parse( s ); 
				return true;
			}
			catch
			{
				return false;
			}
		}
        #region 结果集的绑定过程
        /// <summary>
        /// Runs for every grid item. Any exception, including from items that lack the template
        /// controls, is swallowed by the empty catch and leaves the item as already rendered.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            try
            {
                string tjcs="";
                string termcode="";
                // The current term is the py_tabterm row with currentxq '1'; rows with no score
                // preselect it in their term list.
                termcode=PageBase.ts.IsNull( SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.Text,"select termCode from py_tabterm  where currentxq='1'"),"").ToString();
                // tjcs "1" switches the row to drop-down entry; any other value keeps the text
                // box.
                if(drpkc.SelectedValue!="")
                    tjcs=SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.Text,"select sj from py_kc where kcbh='"+drpkc.SelectedValue+"'").ToString();
                //提交标志1表示校外班   0 表示一转普             
                foreach(DataGridItem dgTemp in new DataGridItem[]{e.Item})
                {
                    DropDownList ddlTemp=(DropDownList)dgTemp.FindControl("drpxq");
                    Label lbl=(Label)dgTemp.FindControl("lblxq");
                    DropDownList drp_cj=(DropDownList)dgTemp.FindControl("drpCJ");
                    TextBox txt=(TextBox)dgTemp.FindControl("txtcj");
                    if(tjcs=="1")
                    {//1校外
                        if(drp_cj!=null&&txt!=null)
                        {
                            // The options come from cjlrfs, showing mc and posting lrcj as the
                            // score.
                            drp_cj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select mc,lrcj from cjlrfs");
                            drp_cj.DataTextField = "mc";
                            drp_cj.DataValueField = "lrcj";
                            drp_cj.DataBind();
                            if(txt.Text!="")
                            {//默认值
                                // Selects the option whose value equals the row's current text; if
                                // none matches, the list's first item stays selected.
                                for(int i=0;i<drp_cj.Items.Count;i++)
                                {
                                    if(drp_cj.Items[i].Value==txt.Text)
                                        drp_cj.Items[i].Selected=true;
                                }
                            }
                            else//不是的话，显示 空行
                            {
                                drp_cj.Items[0].Selected=true;
                            }
                            txt.Visible=false;
                            drp_cj.Visible=true;
                        }
                    }
                    else
                    {//普通的，下拉框不可视，textbox可视
                        txt.Visible=true;
                        if(drp_cj!=null)
                        {
                            drp_cj.Visible=false;
                        }
                        // Highlights scores below 60, e.g. "59.5" turns red and "60" does not.
                        if(txt.Text!="" && decimal.Parse(txt.Text)<60)
                            txt.BackColor=Color.Red;
                    }
                    if(ddlTemp!=null&&lbl!=null)
                    {
                        ddlTemp.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
                            "select termCode,termName from py_tabterm order by termCode desc");
                        ddlTemp.DataTextField="termName";
                        ddlTemp.DataValueField="termCode";
                        ddlTemp.DataBind();
                        // A row with no score defaults to the current term; a scored row selects
                        // the term held in lblxq.
                        if(txt.Text=="")
                        {
                            for(int sum=0;sum<ddlTemp.Items.Count;sum++)
                            {
                                if(ddlTemp.Items[sum].Value==termcode)
                                    ddlTemp.Items[sum].Selected=true;                           
                            }
                        }
                        else
                        { 
                            for(int i=0;i<ddlTemp.Items.Count;i++)
                            {
                                if(ddlTemp.Items[i].Value==lbl.Text)
                                    ddlTemp.Items[i].Selected=true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            
        }
        #endregion
        private void SaveKc(string tjcs)
        {
            string tjbj="";
            string cj="";
            string bz="";
            string strTemp="";
            // py_kc.sj chooses the mode: any value other than "1" reads and checks the text box,
            // and "1" takes the drop-down value.
            tjbj=RunCommand("select sj from py_kc where kcbh=@kcbh",true,new SqlParameter("@kcbh",drpkc.SelectedValue)).ToString();
            for(int i=0;i<dgData.Items.Count;i++)
            {//txtcj
                TextBox txt=new TextBox();
                DropDownList ddl=new DropDownList();
                DropDownList ddl_xq2=new DropDownList();

                strTemp="";
                Label lblxh=(Label) dgData.Items[i].FindControl("lblxh");
                Label lblxwk=(Label)dgData.Items[i].FindControl("lblxwk");
                txt=(TextBox) dgData.Items[i].FindControl("txtcj");//成绩
                ddl=(DropDownList) dgData.Items[i].FindControl("drpCJ");
                ddl_xq2=(DropDownList) dgData.Items[i].FindControl("drpxq");
                Label lblxq2=(Label) dgData.Items[i].FindControl("lblxq");
                // xqtemp is (months from xj.rxrq to the term's begindate + 7) / 6 in integer
                // division; 0 months gives 1, 5 gives 2, 11 gives 3. It falls back to '1' when the
                // result is null.
                string xqtemp=RunCommand(@"	select dqxq=isnull((datediff(month,(select rxrq from xj where xh=@xh),(select begindate from py_tabterm where termcode=@termcode ))+7)/6,'1')",true,
                    new SqlParameter("@xh",lblxh.Text),new SqlParameter("@termcode",ddl_xq2.SelectedValue)).ToString();
                try
                {
                    //校外与非校外的（1,0）
                    if(tjbj!="1")
                    {
                        // An empty score becomes "0", which later sets kslx to "2" and skips the
                        // write for this row.
                        if(txt.Text=="")
                            txt.Text="0";
                        // A value such as "abc", "-1" or "105" highlights the box, shows a message
                        // and stops the loop, so rows before it are already saved and rows after
                        // it are not.
                        if(!CtypeInt(txt.Text)||decimal.Parse(txt.Text)<0||decimal.Parse(txt.Text)>100)
                        {
                            txt.BackColor=Color.YellowGreen;
                            PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
                            break;
                        }
                        cj=txt.Text.Trim();
                        bz=cj=="0"?"2":"1";
                    }
                    else
                    {
                        // In drop-down mode the selected value is taken as the score without a
                        // 0–100 check, and kslx is "1".
                        cj=ddl.SelectedValue;
                        bz="1";
                    }
                    //课程学分
                    string kcxf="";
                    kcxf=PageBase.ts.IsNull(RunCommand("select  kcxf from py_kc where kcbh=@kcbh ",true,new SqlParameter("@kcbh",drpkc.SelectedValue)),"").ToString();

                    //相应的状态，课程类型 
                    string xwkzt="";
                    // The pass mark is xwkjgcj when lblxwk is "1" and fxwkjgcj otherwise, with
                    // "60" if null. A score below it stores zero credit, e.g. cj 55 against 60
                    // gives kcxf "0".
                    if(lblxwk!=null)
                    {
                        if(lblxwk.Text=="1")
                            xwkzt=PageBase.ts.IsNull(RunCommand("select xwkjgcj from py_kc where kcbh=@kcbh",true,new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
                        else
                            xwkzt=PageBase.ts.IsNull(RunCommand("select fxwkjgcj from py_kc where kcbh=@kcbh",true,new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
                        // A non-numeric score makes decimal.Parse throw; the catch shows the error
                        // message and the loop moves on to the next row.
                        if(decimal.Parse(cj)<decimal.Parse(xwkzt))
                            kcxf="0";
                    }
                    //当前的学期应该从考核成绩中取出
                    string kchcj_xq=tjcs;
                    //学过才写了成绩，没有学过的话，没关系。
                    if(cj.ToString()!="0")
                    {
                        // The delete and insert go to the database as one batch keyed on xh, kcbh
                        // and termcode, so saving the same term again replaces the row rather than
                        // adding another. A score of "0" skips both statements, leaving any
                        // earlier record unchanged.
                        strTemp+="delete from py_cj where xh=@xh and kcbh=@kcbh and termCode=@termcode";
                        strTemp+=" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx)";
                        strTemp+=" select @xh,@termcode,@xxxq"+
                            ",@kcbh,'0',@cj,@kcxf,@xwk,@kslx,@xwbj,'0','1'";
                        RunCommand(strTemp,false,
                            new SqlParameter("@xh",lblxh.Text),
                            new SqlParameter("@kcbh",drpkc.SelectedValue),
                            new SqlParameter("@termcode",ddl_xq2.SelectedValue),
                            new SqlParameter("@xxxq",xqtemp),
                            new SqlParameter("@cj",cj),
                            new SqlParameter("@kcxf",kcxf),
                            new SqlParameter("@xwk",lblxwk.Text),
                            new SqlParameter("@kslx",bz),
                            new SqlParameter("@xwbj",kchcj_xq));
                    }
                }
                catch{PageCtrl.ShowMessage(this,"保存出错！");}

            }
        }

        /// <summary>
        /// Opens a new connection for each call. With scalar true it returns ExecuteScalar's first
        /// column of the first row (null when there are no rows); otherwise it runs ExecuteNonQuery
        /// and returns null. Each SqlParameter can belong to only one command, so callers build new
        /// ones on every call.
        /// </summary>
        private static object RunCommand(string sql, bool scalar, params SqlParameter[] args)
        {
            using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                foreach (SqlParameter p in args)
                    cmd.Parameters.Add(p);
                conn.Open();
                if (scalar)
                    return cmd.ExecuteScalar();
                cmd.ExecuteNonQuery();
                return null;
            }
        }
		#endregion

		#region 按钮函数

		/// <summary>
		/// The grid is not bound again after saving, so the page keeps showing the values just
		/// entered.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			tjbj="0";
			SaveKc(tjbj);
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the handlers, Page_Load included, are attached
			// before the Load event fires.
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
