/*
 * Backs a pop-up page for choosing one or several PY_kc courses. On first load it fills a
 * drop-down with all py_xs rows and preselects the one that matches Gmis_LoginUserYx. It then
 * lists courses for the selected value, narrowed by optional xsfl and xslb query values and always
 * excluding pybj '2'. The cs query value sets the mode: 11 allows one course and also stores it in
 * session, while any other value allows several and keeps comma-joined values in txtempid and
 * txtname. Drop-down changes and searches rebind the course list, and the add and remove buttons
 * edit the chosen list.
 */
namespace Gmis.WebControl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.WebDataInput;
	using GmisData;
	using Nsoft.Common;
	using System.Data.SqlClient;

	public class SelectCoursePage : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.ListBox EmployeeList;
        protected System.Web.UI.WebControls.ListBox SelectedEmployeeList;
        protected System.Web.UI.WebControls.Button cmdAdd;
        protected System.Web.UI.WebControls.Button cmdDel;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.DropDownList drpPosition;
        protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
        protected System.Web.UI.WebControls.TextBox txtSeach;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtempid;
        protected System.Web.UI.WebControls.TextBox txttype;
        protected System.Web.UI.WebControls.TextBox txtname;
        protected System.Web.UI.WebControls.ImageButton cmdCancel;
        /// <summary>
        /// Holds the cs query value; cmdAdd_Click treats 11 as single-course mode.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox SelectionModeTextBox;
        protected System.Web.UI.WebControls.TextBox JpTextBox;
        protected string SelectionMode;
			private void Page_Load(object sender, System.EventArgs e)
			{
            cmdCancel.Attributes.Add("onclick", "window.close()");
            if(!Page.IsPostBack)
            {
                BindDrop();
                BindEmp();
                // cs and jp are copied into text boxes, so the mode can be read from form state on
                // later postbacks.
                this.SelectionModeTextBox.Text =ts.IsNull(Request.QueryString["cs"],"").ToString();
                this.JpTextBox.Text =ts.IsNull(Request.QueryString["jp"],"").ToString();
                ((System.Web.UI.WebControls.TextBox)(this.txttype)).Text= ts.IsNull(Request.QueryString["type"],"").ToString();
                EmployeeList.Attributes.Add("OnDblClick","document.Form1.cmdAdd.click()");
                SelectedEmployeeList.Attributes.Add("OnDblClick","document.Form1.cmdDel.click()");
            }
			}
        private void BindDrop()
        {
            drpPosition.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs ").Tables[0].DefaultView ;
            drpPosition.DataTextField="xsmc";
            drpPosition.DataValueField="xsbh";
            drpPosition.DataBind();
            // Marks the item whose value equals the session value. If none matches, no item is
            // explicitly selected and the first item's value drives BindEmp. The session entry
            // must exist, or ToString throws.
            for (int j=0;j<drpPosition.Items.Count;j++)
            {
                if (drpPosition.Items[j].Value==Session["Gmis_LoginUserYx"].ToString()) 
                    drpPosition.Items[j].Selected=true;
            }
        }
        private void BindEmp()
        {     
            string sqlstr="";
           
            // The base query limits courses to the drop-down's selected value; optional clauses
            // are appended after it.
            sqlstr="select kcbh dsbh,kcbh+' '+kcmc dsxm from PY_kc where YXSH=@yxsh    ";
            // With xsfl, only courses listed in py_kc_xslb under an xslb whose xsfl matches are
            // kept; with xslb, only courses under that one xslb. Example: ?xslb=3 alone gives the
            // base query, the xslb clause and the pybj test.
            if((Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xsfl"],"")).ToString()!="")
                sqlstr=sqlstr+" and kcbh in (select kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl=@xsfl))";
            if((Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xslb"],"")).ToString()!="")
                sqlstr=sqlstr+" and kcbh in (select kcbh from py_kc_xslb where xslb = @xslb)";
            sqlstr=sqlstr+" and pybj<>'2' ";
            // All three parameters are passed on every call, and those whose clause was not
            // appended go unused. The query values are read again on each call, including on
            // drop-down postbacks.
            EmployeeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),
                CommandType.Text,sqlstr,
                new SqlParameter("@yxsh",drpPosition.SelectedValue),
                new SqlParameter("@xsfl",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xsfl"],"").ToString()),
                new SqlParameter("@xslb",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xslb"],"").ToString())).Tables[0].DefaultView  ;
            EmployeeList.DataBind();
        }

			#region Web Form Designer generated code
			override protected void OnInit(EventArgs e)
			{
				//
				// CODEGEN: This call is required by the ASP.NET Web Form Designer.
				//
				InitializeComponent();
				base.OnInit(e);
			}
			
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{   
				this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
                this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
                this.drpPosition.SelectedIndexChanged += new System.EventHandler(this.drpPosition_SelectedIndexChanged);
                this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
                this.Load += new System.EventHandler(this.Page_Load);
			}
			#endregion

        private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinds the course list for the new value and drops any search results.
            BindEmp();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // In single mode a second add is refused with an alert and an early return; other
            // modes skip this check.
            if (this.SelectionModeTextBox.Text=="11"  )
                if  ( SelectedEmployeeList.Items.Count>0   )
                {
                    Page.RegisterStartupScript("1", "<script language=javascript>alert('对不起，只能选取单个课程！')</script>");
                    return;
                }
            
            if (EmployeeList.SelectedIndex>-1)
            {
                ListItem li=new ListItem();
                li.Value=EmployeeList.SelectedValue;
                li.Text=EmployeeList.SelectedItem.Text;
                // There is no duplicate check: in multi mode the same course can be added twice
                // and then appears twice in the joined values.
                SelectedEmployeeList.Items.Add(li);
                if (this.SelectionModeTextBox.Text=="11")
                {
                    this.txtempid.Text =EmployeeList.SelectedValue ;
                    txtname.Text=EmployeeList.SelectedItem.Text  ;
                    // Single mode also stores the choice in session under xscjxgkcbh and
                    // xscjxgkcmc.
                    Session["xscjxgkcbh"]=EmployeeList.SelectedValue;
                    Session["xscjxgkcmc"]=EmployeeList.SelectedItem.Text;
                }
                else
                {  
                    txtempid.Text="" ;
                    txtname.Text="";
                    // Multi mode rebuilds both boxes from the whole chosen list, putting a comma
                    // after each entry: values A and B give A,B, with a trailing comma.
                    for (int i=0;i<SelectedEmployeeList.Items.Count;i++)
                    {
                        txtempid.Text=txtempid.Text + SelectedEmployeeList.Items[i].Value +",";
                        txtname.Text=txtname.Text + SelectedEmployeeList.Items[i].Text +",";
                    }
                }
                
                
            }
            else
                Page.RegisterStartupScript("1", "<script language=javascript>alert('请选取课程！')</script>");   
        }

        private void cmdDel_Click(object sender, System.EventArgs e)
        {
            // Removing an entry does not rebuild txtempid or txtname, which keep their values
            // until the next add.
            if (SelectedEmployeeList.SelectedIndex>-1)
                SelectedEmployeeList.Items.RemoveAt(SelectedEmployeeList.SelectedIndex);
        }

        private void cmdSeachEmp_Click(object sender, System.EventArgs e)
        {
            string sqlstr="";
            // Whitespace-only input leaves the list unchanged; otherwise the untrimmed text
            // becomes the pattern.
            if (txtSeach.Text.Trim()!="")
            {
                // Searches only inside kcbh, not course names, within the selected value and again
                // excluding pybj '2'.
                sqlstr="select kcbh dsbh,kcbh+' '+kcmc dsxm from py_kc where YXSH=@yxsh and kcbh like '%'+@kcbh+'%' and pybj<>'2'";
                EmployeeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr,
                    new SqlParameter("@yxsh",drpPosition.SelectedValue),
                    new SqlParameter("@kcbh",txtSeach.Text)).Tables[0].DefaultView ;
                EmployeeList.DataBind();
            }
        }
	}
}
