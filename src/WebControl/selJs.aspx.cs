/*
 * Backs a pop-up page for picking one teacher. On first load it fills a drop-down of py_xs rows,
 * scoped by the session value Gmis_LoginUserYx, then lists PY_RKJS rows whose YXSH equals the
 * drop-down's selected value. Changing the drop-down or running a search rebinds that list. The
 * add button moves one chosen entry into a second list and copies its value and text into txtempid
 * and txtname. BindDrop must run before BindEmp, because the teacher query reads
 * drpPosition.SelectedValue.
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

	public class SelectTeacherPage : Nsoft.Common.PageBase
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
        protected System.Web.UI.HtmlControls.HtmlImage IMG1;
        protected System.Web.UI.WebControls.ImageButton cmdCancel;
			private void Page_Load(object sender, System.EventArgs e)
			{
            // Closes the window on the client, so cancelling never posts back.
            cmdCancel.Attributes.Add("onclick", "window.close()");
            // Binding only on the first load lets view state keep the lists and the user's choices
            // across postbacks; rebinding here would throw them away.
            if(!Page.IsPostBack)
            {
                BindDrop();
                BindEmp();
                ((System.Web.UI.WebControls.TextBox)(this.txttype)).Text= ts.IsNull(Request.QueryString["type"],"").ToString();
                // A double-click clicks the add or remove button by script, which needs the form
                // to be rendered with the id Form1.
                EmployeeList.Attributes.Add("OnDblClick","document.Form1.cmdAdd.click()");
                SelectedEmployeeList.Attributes.Add("OnDblClick","document.Form1.cmdDel.click()");
            }
			}
        private void BindDrop()
        {
            // xx is the xwhbh of the py_xs row whose xsbh equals the session value, or an empty
            // string when no row matches; the session entry must exist, or ToString throws.
            string xx = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh=@xsbh",new SqlParameter("@xsbh",Session["Gmis_LoginUserYx"].ToString())),"").ToString();

            // Three cases decide the choices. Example: a session value 05 whose own row has xwhbh
            // 01 lists only rows matching 05. If that row's xwhbh is also 05, every row with xwhbh
            // 05 is listed. An empty session value lists all rows.
            if (Session["Gmis_LoginUserYx"].ToString()!="")
                if(Session["Gmis_LoginUserYx"].ToString()!=xx)
                {
                    // When the session value holds no wildcard characters, LIKE acts as an exact
                    // match on xsbh.
                    drpPosition.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @xsbh order by xsbh",new SqlParameter("@xsbh",Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView ;
                    drpPosition.DataTextField="xsmc";
                    drpPosition.DataValueField="xsbh";
                    drpPosition.DataBind();

                }
                else
                {
                    drpPosition.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@xwhbh)",new SqlParameter("@xwhbh",Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView ;
                    drpPosition.DataTextField="xsmc";
                    drpPosition.DataValueField="xsbh";
                    drpPosition.DataBind();
                }
            else
            {
                drpPosition.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView ;              
                drpPosition.DataTextField="xsmc";
                drpPosition.DataValueField="xsbh";
                drpPosition.DataBind();
            }

            // Only the unscoped list gets a leading placeholder with an empty value.
            if (Session["Gmis_LoginUserYx"].ToString()=="")
                drpPosition.Items.Insert(0,new ListItem("--请选择--",""));
        }
        private void BindEmp()
        {      
            // The *= outer join keeps teachers whose zcbm has no match in dm_zyjszw. For them,
            // isnull leaves the title part empty, so the text is the number, the name and a
            // trailing space.
            EmployeeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select jsbh dsbh,jsbh+' '+jsxm+ ' '+isnull(b.zyjszw,'') dsxm from PY_RKJS a,dm_zyjszw b where YXSH=@yxsh and a.zcbm*=b.zyjszwm",new SqlParameter("@yxsh",drpPosition.SelectedValue)).Tables[0].DefaultView  ;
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
            // Replaces the teacher list for the new value and discards any search results shown
            // before.
            BindEmp();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Only one teacher may be picked: if an entry is already chosen, an alert is queued
            // and nothing changes.
            if (SelectedEmployeeList.Items.Count>0)
                Page.RegisterStartupScript("1", "<script language=javascript>alert('对不起，只能选取单个教师！')</script>");   
            else
                if (EmployeeList.SelectedIndex>-1)
            {
                ListItem li=new ListItem();
                li.Value=EmployeeList.SelectedValue;
                li.Text=EmployeeList.SelectedItem.Text;
                // txtempid and txtname hold the picked value and its full display text, including
                // the title part.
                txtempid.Text =EmployeeList.SelectedValue ;
              
                txtname.Text=EmployeeList.SelectedItem.Text  ;
                SelectedEmployeeList.Items.Add(li);
            }
            else
                Page.RegisterStartupScript("1", "<script language=javascript>alert('请选取教师！')</script>");   
        }

        private void cmdDel_Click(object sender, System.EventArgs e)
        {
            // Removing the entry frees the single slot, but txtempid and txtname keep the earlier
            // choice.
            if (SelectedEmployeeList.SelectedIndex>-1)
                SelectedEmployeeList.Items.RemoveAt(SelectedEmployeeList.SelectedIndex);
        }

        private void cmdSeachEmp_Click(object sender, System.EventArgs e)
        {
            // Blank or whitespace-only input leaves the current list as it is.
            if (txtSeach.Text.Trim()!="")
            {
                // Matches the text anywhere in the number or the name, but only within the
                // drop-down's selected value. These entries lack the title part that BindEmp adds.
                // The number pattern uses the trimmed text and the name pattern uses the raw text.
                EmployeeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select jsbh dsbh,jsbh+' '+jsxm dsxm from PY_RKJS where YXSH=@yxsh and (jsbh like '%'+@jsbh+'%' or jsxm like '%'+@jsxm+'%') ",
                    new SqlParameter("@yxsh",drpPosition.SelectedValue),
                    new SqlParameter("@jsbh",txtSeach.Text.Trim()),
                    new SqlParameter("@jsxm",txtSeach.Text)).Tables[0].DefaultView ;
                EmployeeList.DataBind();
            }
        }
	}
}
