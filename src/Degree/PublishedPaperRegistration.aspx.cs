/*
 * Maintains the published-paper records of the student named by the xh query string. The grid
 * lists them, the form below adds or edits one, and a link opens the print page. txtid is the mode
 * switch shared across handlers: dgData_UpdateCommand fills it with a row's id so cmdAdd_Click
 * issues an update, and displaypage empties it so the next save inserts. The dropdown values set
 * while editing are chosen among the items BindDrop binds on first load. The grid's page and sort
 * order are kept in Session["page"] and Session["xsfblwdj"], which the print page reads as well.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Degree
{
    public class PublishedPaperRegistration : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.TextBox txtkwm;
        protected System.Web.UI.WebControls.TextBox txtkwjh;
        protected System.Web.UI.WebControls.TextBox txtfbnh;
        protected System.Web.UI.WebControls.TextBox txtfbqh;
        protected System.Web.UI.WebControls.TextBox txtksys;
        protected System.Web.UI.WebControls.TextBox txtjsys;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox txtlwmc;
        protected System.Web.UI.WebControls.TextBox txtid;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.DropDownList txtzzpm;
        protected System.Web.UI.WebControls.DropDownList txtfbnb;
        protected System.Web.UI.WebControls.DropDownList txtslqk;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected System.Web.UI.WebControls.DropDownList drofbqk;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label lblxh;
        protected System.Web.UI.WebControls.Label lblxm;
        protected System.Web.UI.WebControls.Label lblds;
        protected System.Web.UI.WebControls.Label lblzy;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        protected System.Web.UI.WebControls.DataGrid dgData;
		
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            foreach(Control enumerator in   this.Page.FindControl("Form1").Controls)
		    {
		            if (enumerator.GetType().ToString()=="System.Web.UI.WebControls.TextBox")
		            {
		                TextBox text=(TextBox) enumerator;
		                if(text.TextMode!=TextBoxMode.MultiLine)
		                    text.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
		            }
		     }
		     if(!this.IsPostBack)
            {
            	// xh is HTML-encoded for display; LinkButton3_Click decodes it again before
            	// building the print URL.
            	lblxh.Text=HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["xh"],"").ToString());
            	// zymc is found in v_zy by an id made of the first character of xsfl followed by
            	// zydm, and dsxm in xk_dsxx by dsbh. When no student row matches, the three labels
            	// stay empty.
            	DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text, "select xm,zymc=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh) from xj where xh='"+SqlEscape(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'").Tables[0];
		        if(dt.Rows.Count>0)
		        {
		            lblxm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xm"].ToString());
		            lblzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zymc"].ToString());
		            lblds.Text=HttpUtility.HtmlEncode(dt.Rows[0]["dsxm"].ToString()); 
		        }
                BindDrop();
                BindData();
            }
        }

        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal: a'b
            // becomes a''b, and null becomes an empty string.
            return value==null?"":value.Replace("'","''");
        }

        private void BindDrop()
        {
            //发表方式
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text, "select fblbm dm,fblb mc from DM_LWFBLB order by fblbm ").Tables[0].DefaultView;
            txtfbnb.DataSource=dv;
            txtfbnb.DataTextField="mc";
            txtfbnb.DataValueField="dm";
            txtfbnb.DataBind();
            // Each list gets a leading item with an empty value, which displaypage selects to
            // return the form to its blank state.
            txtfbnb.Items.Insert(0,new ListItem("--请选择--",""));
            //收录情况
            dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text, "select slqkm dm,slqk mc from DM_LWSLQK order by slqkm ").Tables[0].DefaultView;
            txtslqk.DataSource=dv;
            txtslqk.DataTextField="mc";
            txtslqk.DataValueField="dm";
            txtslqk.DataBind();
            txtslqk.Items.Insert(0,new ListItem("--请选择--",""));
            //作者排名
            dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text, "select '1' dm,'第一作者' mc union select '2' dm,'第二作者' order by dm ").Tables[0].DefaultView;
            txtzzpm.DataSource=dv;
            txtzzpm.DataTextField="mc";
            txtzzpm.DataValueField="dm";
            txtzzpm.DataBind();
            txtzzpm.Items.Insert(0,new ListItem("--请选择--",""));
        }

        private void BindData()
        {
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text,BuildSQL()).Tables[0].DefaultView;		
            // Counts every row of the student, not only those on the current page.
            lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";

            // The index can point past the end after a delete. For example, removing the only row
            // on the last page leaves the stored index one too high; DataBind throws and the catch
            // moves to the new last page.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());		
            dv.Sort=ts.IsNull(this.Session["xsfblwdj"],"").ToString();
            // The page size is parsed from sPageSmallSize on every bind, so a non-numeric value
            // fails here.
            dgData.PageSize = int.Parse(sPageSmallSize);
            dgData.DataSource=dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }


        public string BuildSQL()
        {
            // FBNB and SLQK are replaced by their names from DM_LWFBLB and DM_LWSLQK, so the grid
            // shows names. dgData_UpdateCommand reads the raw codes again by id.
            string sql= "select id,LWMC,KWM,KWJH,FBNH,FBQH,ZZPM,KSYS,JSYS,FBNB=(select fblb from DM_LWFBLB where xw_lwcg.FBNB=DM_LWFBLB.fblbm),SLQK=(select slqk from DM_LWSLQK where xw_lwcg.SLQK=DM_LWSLQK.slqkm),fbqk,BZ from xw_lwcg where xh='"+ SqlEscape(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
             
            return sql;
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion		

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            LinkButton l=(LinkButton)e.Item.FindControl("LinkButton2");
            if(l!=null)
            	l.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		
		}

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if(ts.IsNull(this.Session["xsfblwdj"],"").ToString()==e.SortExpression)
                this.Session["xsfblwdj"]=e.SortExpression+" desc";
            else
                this.Session["xsfblwdj"]=e.SortExpression;
            this.BindData();
        }

        /// <summary>
        /// Nothing is written here: the chosen row is reloaded by its DataKeys id and copied into
        /// the form for editing. The code assumes that id still exists.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by position on the current page, the same way as ItemIndex.
            string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
            string str="select id,XH,LWMC,KWM,KWJH,FBNH,FBQH,ZZPM,KSYS,JSYS,FBNB,SLQK,BZ,FBQK from xw_lwcg where id="+id;
            DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text, str).Tables[0];
            // txtid now holds the id, which switches cmdAdd_Click to its update branch.
            txtid.Text=dt.Rows[0]["id"].ToString(); 
            txtxh.Text=dt.Rows[0]["xh"].ToString(); 
            txtlwmc.Text=dt.Rows[0]["lwmc"].ToString(); 
            txtkwm.Text=dt.Rows[0]["kwm"].ToString(); 
            txtkwjh.Text=dt.Rows[0]["kwjh"].ToString(); 
            txtfbnh.Text=dt.Rows[0]["fbnh"].ToString(); 
            txtfbqh.Text=dt.Rows[0]["fbqh"].ToString(); 
            // A DropDownList throws when it renders with more than one item selected, so any
            // earlier selection is cleared before PageCtrl.SetDrpValue is given the stored code.
            for(int i=0;i<this.txtzzpm.Items.Count;i++)
                if(this.txtzzpm.Items[i].Selected)
                    this.txtzzpm.Items[i].Selected=false	;
            PageCtrl.SetDrpValue(this.txtzzpm,dt.Rows[0]["zzpm"].ToString());
            txtksys.Text=dt.Rows[0]["ksys"].ToString(); 
            txtjsys.Text=dt.Rows[0]["jsys"].ToString(); 
            for(int i=0;i<this.txtfbnb.Items.Count;i++)
                if(this.txtfbnb.Items[i].Selected)
                    this.txtfbnb.Items[i].Selected=false	;
            PageCtrl.SetDrpValue(this.txtfbnb,dt.Rows[0]["fbnb"].ToString());
            for(int i=0;i<this.txtslqk.Items.Count;i++)
                if(this.txtslqk.Items[i].Selected)
                    this.txtslqk.Items[i].Selected=false	;
            PageCtrl.SetDrpValue(this.txtslqk,dt.Rows[0]["slqk"].ToString());
            for(int i=0;i<this.drofbqk.Items.Count;i++)
                if(this.drofbqk.Items[i].Selected)
                    this.drofbqk.Items[i].Selected=false	;
            PageCtrl.SetDrpValue(this.drofbqk,dt.Rows[0]["fbqk"].ToString());
            txtbz.Text=dt.Rows[0]["bz"].ToString(); 
            // The title is locked while editing; displaypage unlocks it.
            txtlwmc.ReadOnly=true;
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Deletes by the numeric id. BindData then handles the case where the current page no
            // longer exists.
            string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
            string str="delete from xw_lwcg where id="+id;
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),   CommandType.Text, str);       
            this.BindData();
        }

        private void displaypage()
        {
            // Emptying txtid makes the next save insert. The dropdowns go back to the empty-value
            // placeholders added by BindDrop.
            txtid.Text=""; 
            txtxh.Text=""; 
            txtlwmc.Text=""; 
            txtkwm.Text=""; 
            txtkwjh.Text=""; 
            txtfbnh.Text=""; 
            txtfbqh.Text=""; 
            this.txtzzpm.SelectedValue=""	;
            txtksys.Text=""; 
            txtjsys.Text=""; 
            this.txtfbnb.SelectedValue=""	;
            this.txtslqk.SelectedValue="";
            txtbz.Text="";
            txtlwmc.ReadOnly=false;
 
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string str="";
            // Insert branch: the batch first deletes any row with the same xh and lwmc, so saving
            // an existing title again replaces it instead of adding a second copy. xh comes from
            // the query string, not from txtxh.
            if(this.txtid.Text=="")
            {
                str+="delete from xw_lwcg where xh='"+ SqlEscape(ts.IsNull(Request.QueryString["xh"],"").ToString())+"' and lwmc='"+SqlEscape(this.txtlwmc.Text)+"' "+
                     "insert into xw_lwcg(XH,LWMC,KWM,KWJH,FBNH,FBQH,ZZPM,KSYS,JSYS,FBNB,SLQK,BZ,fbqk) values( ";
                str+="'"+ SqlEscape(ts.IsNull(Request.QueryString["xh"],"").ToString())+"',";
                str+="'"+SqlEscape(this.txtlwmc.Text)+"',";
                str+="'"+SqlEscape(this.txtkwm.Text)+"',";
                str+="'"+SqlEscape(this.txtkwjh.Text)+"',";
                str+="'"+SqlEscape(this.txtfbnh.Text)+"',";
                str+="'"+SqlEscape(this.txtfbqh.Text)+"',";
                str+="'"+SqlEscape(this.txtzzpm.SelectedValue)+"',";
                str+="'"+SqlEscape(this.txtksys.Text)+"',";
                str+="'"+SqlEscape(this.txtjsys.Text)+"',";
                str+="'"+SqlEscape(this.txtfbnb.SelectedValue)+"',";
                str+="'"+SqlEscape(this.txtslqk.SelectedValue)+"',";
                str+="'"+SqlEscape(this.txtbz.Text)+"',";
                str +="'" + SqlEscape(this.drofbqk.SelectedValue) + "')";
                
            }
            else
            {
                // Update branch: every editable column is rewritten for the row whose id is in
                // txtid; xh is left unchanged.
                str+=" update xw_lwcg set ";
                str+=" lwmc='"+SqlEscape(this.txtlwmc.Text)+"',";
                str+=" kwm='"+SqlEscape(this.txtkwm.Text)+"',";
                str+=" kwjh='"+SqlEscape(this.txtkwjh.Text)+"',";
                str+=" fbnh='"+SqlEscape(this.txtfbnh.Text)+"',";
                str+=" fbqh='"+SqlEscape(this.txtfbqh.Text)+"',";
                str+=" zzpm='"+SqlEscape(this.txtzzpm.SelectedValue)+"',";
                str+=" ksys='"+SqlEscape(this.txtksys.Text)+"',";
                str+=" jsys='"+SqlEscape(this.txtjsys.Text)+"',";
                str+=" fbnb='"+SqlEscape(this.txtfbnb.SelectedValue)+"',";
                str+=" slqk='"+SqlEscape(this.txtslqk.SelectedValue)+"',";
                str+=" bz='"+SqlEscape(this.txtbz.Text)+"',";
                str += " fbqk='" + SqlEscape(this.drofbqk.SelectedValue) + "'";

                str+=" where id='"+SqlEscape(this.txtid.Text)+"'";
            }
            try
            {
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(),   CommandType.Text, str);
                // After a successful save the form is cleared back to add mode and the grid
                // reloaded. On failure the form keeps its values and the exception text is shown.
                this.displaypage();
                this.BindData();	
                PageCtrl.ShowMessage(this,"保存成功!");
            }
            catch(Exception ee) 
            {
                PageCtrl.ShowMessage(this,"保存出错!"+ee.ToString());
            }	
        }

        private void LinkButton3_Click(object sender, System.EventArgs e)
        {
            // lblxh holds HTML-encoded text, so it is decoded and then URL-encoded. The script
            // written to the response opens the print page in a new window.
            Response.Write("<script language=javascript>window.open('../Pyxx/Personal/PublishedPaperRegistrationPrint.aspx?xh="+HttpUtility.UrlEncode(HttpUtility.HtmlDecode(lblxh.Text))+"');</script>");
        }

	
    }
}
