/*
 * Lets a user build a chosen list, lstSelEmp, from candidates in lstEmp, where rdoly picks the
 * kind of candidate: courses for "0", teachers for "1" and group members for "2". The first
 * request fills the filter dropdowns, then the candidates, then the preselected items, and last
 * copies the selection into text boxes. Every handler that changes lstSelEmp then calls GetEmp, so
 * txtempid and txtname follow the list.
 */
namespace Gmis.WebControl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using GmisData;

	public class CourseSelectPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.ListBox lstEmp;
		protected System.Web.UI.WebControls.ListBox lstSelEmp;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdDel;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button cmdAddAll;
		protected System.Web.UI.WebControls.Button cmdDelAll;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtclick;
		protected System.Web.UI.WebControls.TextBox txtempid;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtname;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.RadioButtonList rdoly;
		protected System.Web.UI.HtmlControls.HtmlImage IMG1;
		protected System.Web.UI.WebControls.TextBox txtlb;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist1; 
		protected System.Web.UI.WebControls.DropDownList drpzb;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.Label lblzb;
        protected System.Web.UI.WebControls.RadioButtonList Radiobuttonlist1;
        protected System.Web.UI.WebControls.Label lblSelEmpID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request loads data, and the order matters: BindEmp filters by drpyx,
			// so BindDrop runs first, and GetEmp runs last so it works from what BindSelEmp added.
			if (!Page.IsPostBack)
			{
				lstSelEmp.Items.Clear();
				this.txttype.Text = ts.IsNull(Request.QueryString["type"],"").ToString();
                this.lblSelEmpID.Text = HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["selempid"],"").ToString());
				//选择课程或教师
				if (rdoly.SelectedValue =="0")
				{
					lblzb.Visible =false;
					drpzb.Visible =false;
				}
				//绑定下拉框
				this.BindDrop();
				//绑定可选择教师或课程
				this.BindEmp();
				//下绑定已被选择的列表
				this.BindSelEmp();
				this.GetEmp();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value fits inside a single-quoted SQL literal, e.g.
		/// O'Neil becomes O''Neil; a null value throws NullReferenceException.
		/// </summary>
		private static string Quote(string value)
		{
			return value.Replace("'", "''");
		}

		//绑定可选择教师或课程
		private void BindEmp()
		{
			//取课程
			string strSql ="";
			// The three blocks are separate ifs on rdoly.SelectedValue, so any other value leaves
			// lstEmp with its old items.
			if (rdoly.SelectedValue =="0")
			{
				// Text is the number, a space and the trimmed name, e.g. A01 and Math give "A01
				// Math", while the value stays the bare number; rows with pybj 2 or listed in
				// dcmain are left out.
				strSql = "select kcbh+' '+rtrim(kcmc) kcmc ,kcbh from py_kc where pybj !='2'  and kcbh not in (select dcmc from dcmain) ";
                strSql += " and kcbh in (select kcbh from py_kkbj where termcode in (select termcode from py_tabterm where currentxq='1'))";
                // The blank item of drpyx has value "", so choosing it removes the department
                // filter.
                if (drpyx.SelectedValue!="")
					strSql =strSql + " and yxsh='" + Quote(drpyx.SelectedValue) + "' ";
				//开课计简
				if (Radiobuttonlist1.SelectedIndex!=-1)
					strSql =strSql + " and kkjj='" + Quote(Radiobuttonlist1.SelectedValue) + "' ";

				DataSet myDataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strSql);
				lstEmp.DataSource = myDataSet.Tables[0].DefaultView;
				lstEmp.DataTextField= "kcmc";
				lstEmp.DataValueField = "kcbh";
				lstEmp.DataBind();
			}
			//取教师
			if (rdoly.SelectedValue =="1")
			{
				strSql = "select * from py_rkjs where 1=1";
				if (drpyx.SelectedValue!="")
					strSql =strSql + " and yxsh='" + Quote(drpyx.SelectedValue) + "' ";
				DataSet mydt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strSql);
				lstEmp.DataSource = mydt.Tables[0].DefaultView;
				lstEmp.DataTextField= "jsxm";
				lstEmp.DataValueField = "jsbh";
				lstEmp.DataBind();
			}
			//取职务
			if (rdoly.SelectedValue =="2")
			{
				// Joins through t_comm_useringroup, so with no group chosen a user in several
				// groups is listed once per group.
				strSql = "select  a.userid userid,b.username username From t_comm_useringroup a,sys_user b where a.userid=b.userid ";
				if (drpzb.SelectedValue!="")
					strSql =strSql + " and a.groupcode='" + Quote(drpzb.SelectedValue) + "' ";
				DataSet mydt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strSql);
				lstEmp.DataSource = mydt.Tables[0].DefaultView;
				lstEmp.DataTextField= "username";
				lstEmp.DataValueField = "userid";
				lstEmp.DataBind();
			}
		}
		
		//绑定已被选择的教师或课程
		private void BindSelEmp()
		{
			// A nonempty tzid session value wins, and selempid is then ignored.
			if (ts.IsNull(Session["tzid"],"").ToString() !="")
			{
				string strSql ="";
				// UNION takes column names from the first select, so names from py_rkjs and
				// sys_user also come back as dsxm, the column the loop reads; UNION also drops
				// duplicate rows.
				strSql = "select a.userid,b.dsxm  From tzgg_userid a,xk_dsxx b where a.userid=b.dsbh and a.tzid='" + Quote(ts.IsNull(Session["tzid"],"").ToString()) + "' ";
				strSql = strSql + "union select a.userid,b.jsxm  From tzgg_userid a,py_rkjs b where a.userid=b.jsbh and a.tzid='" + Quote(ts.IsNull(Session["tzid"],"").ToString()) + "'"; 
				strSql = strSql + "union select a.userid,b.username  From tzgg_userid a,sys_user b where a.userid=b.userid and a.tzid='" + Quote(ts.IsNull(Session["tzid"],"").ToString()) + "'";
				DataSet myData = SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text,strSql);
				if(myData.Tables[0].Rows.Count != 0)
				{
					for (int i = 0;i<myData.Tables[0].Rows.Count;i++)
					{
						ListItem myitem = new ListItem();
						myitem.Value = (myData.Tables[0].Rows[i]["userid"]).ToString();
						myitem.Text = myData.Tables[0].Rows[i]["dsxm"].ToString();
						lstSelEmp.Items.Add(myitem);

					}
				}
                
			}
			else
			{
				// Any database error ends the loop quietly and keeps the items already added.
				try
				{
					//变权限时
					if (lblSelEmpID.Text !="")
					{
						string kcid;
						// Decodes what Page_Load encoded and treats each comma-separated part as a
						// course number, e.g. "A01,B02" gives two items; an id with no py_kc row
						// is still added, without looked-up text.
						kcid = HttpUtility.HtmlDecode(lblSelEmpID.Text);
						string [] psn =kcid.Split(',');
						for (int i=0;i<psn.Length;i++)
						{
							ListItem myitem = new ListItem();
							myitem.Value = psn[i];
							DataSet mydt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select  kcbh+' '+rtrim(kcmc) kcmc ,kcbh from py_kc where kcbh='" + Quote(myitem.Value) + "'");
							if(mydt.Tables[0].Rows.Count != 0)
								myitem.Text =mydt.Tables[0].Rows[0]["kcmc"].ToString();
							txtname.Text+=myitem.Text +",";
							lstSelEmp.Items.Add(myitem);
						}
					}
				}
				catch{}

				// Drops the trailing comma, e.g. "A01 Math,B02 Art," becomes "A01 Math,B02 Art".
				if (txtname.Text !="")
					txtname.Text = txtname.Text.Substring(0,txtname.Text.Length -1);
			}
		}

		private void BindDrop()
		{
			// One blank item goes into both dropdowns after DataBind, because binding replaces the
			// items; it goes last, so right after binding the first data row is the selected
			// value.
			ListItem allitem = new ListItem();
			allitem.Text = "--请选择--";
			allitem.Value = "";
			string strSql = "";
			strSql = "select * from py_xs where 1=1";
			// For courses and teachers the departments narrow to the Gmis_LoginUserYx session
			// value when it is nonempty; mode 2 lists every department.
			if (rdoly.SelectedValue=="0" || rdoly.SelectedValue=="1")
				if (Session["Gmis_LoginUserYx"].ToString() != "")
					strSql = strSql + " and xsbh='" + Quote(Session["Gmis_LoginUserYx"].ToString()) + "'";
			DataSet myData = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strSql);
			drpyx.DataSource = myData.Tables[0].DefaultView;
			drpyx.DataValueField = "xsbh";
			drpyx.DataTextField = "xsmc";
			drpyx.DataBind();
			drpyx.Items.Add(allitem);
			//取职务
			strSql = "select groupcode,groupdesc from t_comm_usergroup where groupcode not in('system','js') ";
			drpzb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strSql).Tables[0].DefaultView;
			drpzb.DataValueField = "groupcode";
			drpzb.DataTextField ="groupdesc";
			drpzb.DataBind();
			drpzb.Items.Add(allitem);
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindEmp();		
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// add marks a duplicate and is reset after each selected item, so a match on one item
			// does not block the next.
			bool add=false;
			for(int i =0;i<lstEmp.Items.Count;i++)
			{
				if(lstEmp.Items[i].Selected)
				{
					ListItem myitem = new ListItem();
					myitem.Value =  lstEmp.Items[i].Value;
					myitem.Text = lstEmp.Items[i].Text;
					for (int j =0;j<lstSelEmp.Items.Count;j++)
					{
						if (myitem.Value == lstSelEmp.Items[j].Value)
						{
							add = true;
						}
					}
					if (add == false)
					{
						lstSelEmp.Items.Add(myitem);
					}
					add = false;
				}
			}
			GetEmp();
		}

		/// <summary>
		/// Joins with commas and no trailing comma, e.g. items A01 and B02 give "A01,B02"; an empty
		/// list leaves both boxes empty.
		/// </summary>
		private void GetEmp()
		{
			txtempid.Text="";
			txtname.Text="";
			for (int i =0;i<lstSelEmp.Items.Count;i++)
			{
				if (i==lstSelEmp.Items.Count-1)
				{
					txtempid.Text+=lstSelEmp.Items[i].Value;
					txtname.Text+=lstSelEmp.Items[i].Text;
				}
				else
				{
					txtempid.Text+=lstSelEmp.Items[i].Value +",";
					txtname.Text+=lstSelEmp.Items[i].Text +",";
				}
			}
		}

		private void cmdCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Writes a script that closes the browser window; the rest of the page still renders.
			Response.Write("<script language=javascript>window.close()</script>");
		}

		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			// Removes only the first item whose value equals the selected one; break stops the
			// loop right after the collection changes.
			if (lstSelEmp.SelectedIndex!=-1)
			{
				for (int i =0;i<lstSelEmp.Items.Count;i++)
				{
					if (lstSelEmp.Items[i].Value == lstSelEmp.SelectedItem.Value)
					{
						lstSelEmp.Items.Remove(lstSelEmp.Items[i]);
						this.GetEmp();
						break;
					}

				}
			}
		}

		private void cmdAddAll_Click(object sender, System.EventArgs e)
		{
			bool add=false;
				// Same duplicate check as cmdAdd_Click, but over every candidate, selected or not.
				for(int i =0;i<lstEmp.Items.Count;i++)
				{
					ListItem myitem = new ListItem();
					myitem.Value =  lstEmp.Items[i].Value;
					myitem.Text = lstEmp.Items[i].Text;
					for (int j =0;j<lstSelEmp.Items.Count;j++)
					{
						if (myitem.Value == lstSelEmp.Items[j].Value)
						{
							add = true;
						}
					}
					if (add == false)
					{
						lstSelEmp.Items.Add(myitem);
					}
					add = false;
				}
			GetEmp();
		}

		private void cmdDelAll_Click(object sender, System.EventArgs e)
		{
			lstSelEmp.Items.Clear();
			this.GetEmp();
		}

		private void rdoly_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// BindDrop rebinds drpyx and resets its selection before BindEmp reads it; modes 0 and
			// 1 show the department filter, mode 2 the group filter.
			this.BindDrop();
			this.BindEmp();
			if (rdoly.SelectedValue =="0"|| rdoly.SelectedValue =="1")
			{
				lblzb.Visible =false;
				drpzb.Visible =false;
				lblyx.Visible =true;
				drpyx.Visible =true;
			}
			else
			{
				lblzb.Visible =true;
				drpzb.Visible =true;
				lblyx.Visible =false;
				drpyx.Visible =false;
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			this.cmdAddAll.Click += new System.EventHandler(this.cmdAddAll_Click);
			this.cmdDelAll.Click += new System.EventHandler(this.cmdDelAll_Click);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.rdoly.SelectedIndexChanged += new System.EventHandler(this.rdoly_SelectedIndexChanged);
			this.Radiobuttonlist1.SelectedIndexChanged += new System.EventHandler(this.Radiobuttonlist1_SelectedIndexChanged);
			this.cmdCancel.Click += new System.Web.UI.ImageClickEventHandler(this.cmdCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Radiobuttonlist1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the course query reads Radiobuttonlist1, so in other modes the same candidates
			// are reloaded.
			this.BindEmp();
		}
	}
}
