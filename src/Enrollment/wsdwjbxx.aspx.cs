/*
 * Maintains the list of external review units in xk_wsdwjbxx, limited to rows whose dwbz is '1'.
 * BindData queries the table, filtering on the txtdw text, binds the result to dgData and writes
 * the pager summary. The grid's edit, cancel, update and delete commands and the bulk fee button
 * each change the table or the edit state and then call BindData again, so each handled postback
 * ends with a fresh query. The current page is kept in the session under wsdmjbxxpage as a 1-based
 * number that both the grid and the pager handlers write, and BindData also reads a sort
 * expression from wsdwjbxxsort.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data;
using Belbedor.Common;

namespace Gmis.Enrollment 
{
	public class wsdwjbxx : PageBase
    {
        protected Label lblRightID;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected TextBox txtdw;
        protected HtmlInputImage Image2;
        protected Button cmdUpDate;
        protected TextBox txtpsf;
        protected TextBox txtglf;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected DataGrid dgData;

        private void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds here; on postbacks the event handlers call BindData
            // themselves after changing state.
            if (!Page.IsPostBack==true)
            {
                BindData();
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void BindData()
        {
            string sqltxt =" select * from xk_wsdwjbxx where dwbz='1'";
            if(txtdw.Text.Trim()!="")
            {
                // The same search text is matched as a substring of either dwdm or dwmc, so typing
                // 12 finds the code 0123 as well as any name containing 12.
                sqltxt+=" and (dwdm like '%"+SqlText(txtdw.Text)+"%' or dwmc like '%"+SqlText(txtdw.Text)+"%')";
            }
            // Every matching row is loaded; dgData pages them in memory, and the pager only shows
            // counts and page numbers derived from RecordCount.
            DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sqltxt).Tables[0];
            pager.PageSize =20;
            pager.RecordCount=dt.Rows.Count;
            pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["wsdmjbxxpage"],"1").ToString());
            pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount +"</b></font>";
            pager. CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount +"</b></font>";
            pager. CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex +"</b></font>";
            pager. CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString() +"</b></font>条记录";

            lblRightID.Text=" 信息共：("+dt.Rows.Count+"条)";
            // DataGrid pages start at 0, so one is subtracted from the 1-based session value:
            // session page 3 becomes grid page index 2.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["wsdmjbxxpage"],"1").ToString())-1;
            // The stored sort string, such as dwmc or dwmc desc, is applied to the default view of
            // the table that is then bound.
            dt.DefaultView.Sort=ts.IsNull(Session["wsdwjbxxsort"],"").ToString();
            dgData.DataSource = dt;
            // Binding fails when the remembered page lies beyond the last page, for instance after
            // a narrower search or a delete; the catch then moves to the last page and binds
            // again.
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
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.cmdUpDate.Click += new System.EventHandler(this.cmdUpDate_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The grid reports a 0-based index, so one is added to match the 1-based numbering
            // that BindData expects.
            Session["wsdmjbxxpage"]=e.NewPageIndex+1;
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have a negative ItemIndex, so only data rows get the
            // hover colours.
            if(e.Item.ItemIndex>=0)  
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
            }
            // When the item contains the delete link, the browser asks for confirmation;
            // cancelling returns false and no postback is sent.
            LinkButton del=(LinkButton)e.Item.FindControl("LinkButton1");

            if(del!=null)
                del.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

        }

        private  void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The unit code is read from the row's lbldwdm label; if that label is absent nothing
            // is deleted, but the grid is still rebound.
            Label lbldwdm=(Label)e.Item.FindControl("lbldwdm");
            if(lbldwdm!=null)
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from xk_wsdwjbxx where dwbz='1' and dwdm='"+SqlText(lbldwdm.Text)+"' " );
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if(ts.IsNull(Session["wsdwjbxxsort"],"").ToString()==e.SortExpression)
                Session["wsdwjbxxsort"]=e.SortExpression+" desc";
            else
                Session["wsdwjbxxsort"]=e.SortExpression;

            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex =-1;
            BindData();
        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // Puts the clicked row into edit mode; the rebind renders its edit template, whose
            // text boxes UpdateCommand then reads.
            dgData.EditItemIndex =e.Item.ItemIndex;
            BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox dwdm1,dwdm2,dwmc,yzbm,skrxm,skrdz,psf,glf;
            // A row in edit mode means an existing unit is changed, using the controls with the 1
            // suffix; otherwise the controls without that suffix are read and a new row is
            // inserted.
            if(dgData.EditItemIndex>=0)
            {
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                dwdm1=(TextBox)e.Item.FindControl("txtdwdm1");
                // txtdwdm11 supplies the code used in the update's WHERE clause, while txtdwdm1
                // supplies the new code, so an update can change the code itself.
                dwdm2=(TextBox)e.Item.FindControl("txtdwdm11");
                dwmc=(TextBox)e.Item.FindControl("txtdwmc1");
                yzbm=(TextBox)e.Item.FindControl("txtyzbm1");
                skrxm=(TextBox)e.Item.FindControl("txtskrxm1");
                skrdz=(TextBox)e.Item.FindControl("txtskrdz1");
                psf=(TextBox)e.Item.FindControl("txtpsfbz1");
                glf=(TextBox)e.Item.FindControl("txtglfbz1");
            }
            else
            {
                dwdm1=(TextBox)e.Item.FindControl("txtdwdm");
                dwdm2=(TextBox)e.Item.FindControl("txtdwdm11");
                dwmc=(TextBox)e.Item.FindControl("txtdwmc");
                yzbm=(TextBox)e.Item.FindControl("txtyzbm");
                skrxm=(TextBox)e.Item.FindControl("txtskrxm");
                skrdz=(TextBox)e.Item.FindControl("txtskrdz");
                psf=(TextBox)e.Item.FindControl("txtpsfbz");
                glf=(TextBox)e.Item.FindControl("txtglfbz");
            }
            
            // Code and name must be non-blank, and both fees must parse as whole numbers, before
            // any SQL runs; each failure shows a message and leaves the edit state as it was.
            if(dwdm1.Text.Trim()=="")
            {
                PageCtrl.ShowMessage(this,"外审单位代码不可为空!");
                return;
            }
            if(dwmc.Text.Trim()=="")
            {
                PageCtrl.ShowMessage(this,"单位名称不可为空!");
                return;
            }
            try
            {
                // The parsed numbers are discarded; the parse only checks the text, which is then
                // written as typed.
                int psfbz=int.Parse(psf.Text);
                int glfbz=int.Parse(glf.Text);
            }
            catch
            {
                 PageCtrl.ShowMessage(this,"评审费,管理费请输入正确的数值!");
                return;
            }
            try
            {
                string sqltxt;
                if(dgData.EditItemIndex>=0)
                {
                    sqltxt =" update xk_wsdwjbxx set dwdm='"+ SqlText(dwdm1.Text) +"',dwmc='"+SqlText(dwmc.Text)+"',yzbm='"+SqlText(yzbm.Text)+"',skrxm='"+SqlText(skrxm.Text)+"',";
                    sqltxt+=" skrdz='"+SqlText(skrdz.Text)+"',psfbz='"+SqlText(psf.Text)+"',glfbz='"+SqlText(glf.Text)+"',dwbz='1' where dwbz='1' and dwdm='"+ SqlText(dwdm2.Text)+"'" ;         
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sqltxt);
                }
                else
                {
                    // Refuses an insert whose code already exists among the dwbz '1' rows.
                    if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select dwdm from xk_wsdwjbxx Where dwbz='1' and dwdm='"+SqlText(dwdm1.Text)+"'"),"").ToString()!="")
                    {
                        PageCtrl.ShowMessage(this,"外审单位代码不可重复，请确定后输入!");
                        return;
                    }
                    
                    // The insert names no columns, so its eleven values must follow the table's
                    // column order: five text fields, the two fees, two nulls, the flag 1 and a
                    // final null.
                    sqltxt =" Insert xk_wsdwjbxx select '"+ SqlText(dwdm1.Text) +"','"+SqlText(dwmc.Text)+"','"+SqlText(yzbm.Text)+"','"+SqlText(skrxm.Text)+"','"+SqlText(skrdz.Text)+"',";
                    sqltxt+=psf.Text+","+glf.Text+",null,null,1,null";         
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sqltxt);
                }
            }
            catch(Exception ee)
            {
                PageCtrl.ShowMessage(this,ee.Message);
                return;
            }
            // The grid leaves edit mode and reloads only after a successful write.
            dgData.EditItemIndex =-1;
            
            BindData();
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void cmdUpDate_Click(object sender, System.EventArgs e)
        {
            string sqltxt = "";
            try
            {
                int pfbz=int.Parse(txtpsf.Text);
                int glfbz=int.Parse(txtglf.Text);
            }
            catch
            {
                 PageCtrl.ShowMessage(this,"评审费,管理费请输入正确的数值!");
                return;
            }
            // Sets the same review fee and management fee on every unit with dwbz '1', once both
            // boxes have parsed as integers.
            sqltxt="update xk_wsdwjbxx set psfbz='"+txtpsf.Text+"',glfbz='"+txtglf.Text+"' where dwbz='1'";
            
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sqltxt);
            BindData();
            PageCtrl.ShowMessage(this,"更新成功！");
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page index is already 1-based and is stored unchanged.
            Session["wsdmjbxxpage"]= e.NewPageIndex;
            this.BindData();
        }
        
    }
}
